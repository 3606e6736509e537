/*
 * Cached service over ArchiveCategory entities that adds a name lookup by id and a category list
 * sorted on the Order field, both answered through the inherited base-service queries.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Services
{
    public class ArchiveCategoryService : CachedBaseService<ArchiveCategory, ContentManageDbContext>
    {
        public ArchiveCategoryService(GenericCachedRepository<ArchiveCategory, ContentManageDbContext> repository,
            IPowerCache powerCache) : base(repository, powerCache)
        {
        }

        /// <summary>
        /// 获取稿件类型名称
        /// </summary>
        public string GetArchiveCategoryName(int archiveCategoryId)
        {
            // An id of zero skips the lookup and returns an empty string, as does an id with no
            // matching entity.
            if (archiveCategoryId == 0)
            {
                return string.Empty;
            }

            var archiveCategory = GetEntity(archiveCategoryId);
            return archiveCategory?.ArchiveCategoryName ?? string.Empty;
        }


        public IEnumerable<ArchiveCategory> GetList(int count = 10)
        {
            // The always-true predicate applies no filter, so only the count and the "Order" sort
            // shape the result.
            return base.GetList(count, PredicateBuilder.True<ArchiveCategory>(), "Order");
        }
    }
}
