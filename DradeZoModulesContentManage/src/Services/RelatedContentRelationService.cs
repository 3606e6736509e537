using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;


namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 相关内容关系服务
    /// </summary>
    public class RelatedContentRelationService : BaseService<RelatedContentRelation, GenericRepository<RelatedContentRelation, ContentManageDbContext>>
    {
        /// <summary>
        /// 实例化RelatedContentRelationService
        /// </summary>
        public RelatedContentRelationService(GenericRepository<RelatedContentRelation, ContentManageDbContext> repository) : base(repository)
        {

        }
    }
}
