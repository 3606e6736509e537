using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 内容扩展模型字段(ContentExtendField)            
    /// </summary>
    public class ContentExtendFieldLogic : CachedBaseExtendFieldLogic<ContentExtendField, ContentMold, ContentManageDbContext,GenericCachedRepository<ContentExtendField,ContentManageDbContext>>
    {
        /// <summary>
        /// public ContentExtendFieldLogic
        /// </summary>
        /// <param name="repository">repository</param>
        public ContentExtendFieldLogic(GenericCachedRepository<ContentExtendField,ContentManageDbContext> repository)
            : base(repository)
        {
        }
    }
}
