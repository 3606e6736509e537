/*
 * Cached logic over ContentMold with no members of its own. All its behaviour comes from
 * CachedBaseLogic over the generic cached repository it is constructed with.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 系统模型处理助手(缓存辅助类)
    /// </summary>
    public class ContentMoldLogicHelper : CachedBaseLogic<ContentMold, GenericCachedRepository<ContentMold, ContentManageDbContext>>
    {
        public ContentMoldLogicHelper(GenericCachedRepository<ContentMold, ContentManageDbContext> respository)
            : base(respository)
        {

        }
    }
}
