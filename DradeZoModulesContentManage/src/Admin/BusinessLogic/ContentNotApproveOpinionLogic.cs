using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 审核意见业务逻辑（信息管理）
    /// </summary>
    public class ContentNotApproveOpinionLogic : BaseContentNotApproveOpinionLogic<ContentNotApproveOpinion>
    {
        /// <summary>
        /// 构造函数，初始化数据
        /// </summary>
        /// <param name="repository"></param>
        public ContentNotApproveOpinionLogic(GenericRepository<ContentNotApproveOpinion, ContentManageDbContext> repository)
            : base(repository)
        {

        }
    }
}
