using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 档案信息表不审核原因业务处理
    /// </summary>
    public class ArchiveNotApproveOpinionLogic
        : BaseContentNotApproveOpinionLogic<ArchiveNotApproveOpinion>
    {
        #region 构造

        /// <summary>
        /// 档案信息表不审核的构造函数
        /// </summary>
        /// <param name="repository">档案信息表不审核原因数据仓储对象</param>
        public ArchiveNotApproveOpinionLogic(
            GenericRepository<ArchiveNotApproveOpinion, ContentManageDbContext> repository) : base(repository)
        {
        }

        #endregion

    }
}
