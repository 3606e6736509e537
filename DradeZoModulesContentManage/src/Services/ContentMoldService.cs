/*
 * Cached service for content molds (content model types), with one helper that reads a mold's
 * MoldType by id through the cached base lookup.
 */
using MediatR;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 栏目内容类型服务
    /// </summary>
    public class ContentMoldService : CachedBaseService<ContentMold, ContentManageDbContext>
    {
        public ContentMoldService(GenericCachedRepository<ContentMold, ContentManageDbContext> repository, IPowerCache powerCache)
            : base(repository, powerCache) { }

        /// <summary>
        /// 获取内容模型类型
        /// </summary>
        /// <param name="moldId"></param>
        /// <returns></returns>
        public MoldType GetMoldType(int moldId)
        {
            // Assumes moldId refers to an existing mold; if GetEntity returns null, reading
            // MoldType on the next line throws NullReferenceException.
            var mold = GetEntity(moldId);
            return mold.MoldType;
        }
    }
}
