using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.IDal.WorkFlow
{
    /// <summary>
    /// 内容状态数据访问接口
    /// </summary>
    public interface IStatus
    {
        /// <summary>
        /// 所有状态，按状态码排序
        /// </summary>
        IList<StatusInfo> GetStatusList();
    }
}
