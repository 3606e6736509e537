/*
 * Provides the generic cached CRUD operations for PhotoTag entities and adds no members of its
 * own; PhotoService uses it to find a tag and the photos linked to it.
 */
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{

    /// <summary>
    ///  图片标签服务类
    /// </summary>
    public class PhotoTagService : DradeZo.Foundation.Web.CachedBaseService<PhotoTag, ContentManageDbContext>
    {
        public PhotoTagService(DradeZo.Foundation.Data.GenericCachedRepository<PhotoTag, ContentManageDbContext> repository, DradeZo.Foundation.Web.IPowerCache powerCache) : base(repository, powerCache)
        {
        }
    }
}
