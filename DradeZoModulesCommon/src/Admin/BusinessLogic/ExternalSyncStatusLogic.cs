/*
 * Marks any model that implements IExternalSyncStatus as needing a new sync.
 */
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.Common.Admin.BusinessLogic
{
    /// <summary>
    /// 与外部站点同步的状态
    /// </summary>
    public class ExternalSyncStatusLogic<T> where T : IExternalSyncStatus
    {
        /// <summary>
        /// 标记为未同步（新增或修改后须重新同步）
        /// </summary>
        public void ModifyExternalSyncStatusToNot(T model)
        {
            // This only changes the flag in memory; the caller must persist the model.
            model.ExternalSyncStatus = ExternalSyncStatus.NotSync;
        }
    }
}
