/*
 * Provides cached lookups of file categories: a name by id and a short list ordered by the Order
 * column.
 */
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Data;
using System.Collections.Generic;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Services
{
    public class FileCategoryService : CachedBaseService<FileCategory, ContentManageDbContext>
    {
        public FileCategoryService(GenericCachedRepository<FileCategory, ContentManageDbContext> repository, IPowerCache powerCache) : base(repository, powerCache)
        {
        }
        /// <summary>
        /// Id 0 returns without a lookup, and a missing record also gives an empty string, so
        /// callers never receive null.
        /// </summary>
        public string GetFileCategoryName(int fileCategoryId)
        {
            if (fileCategoryId == 0) return string.Empty;
            var model = GetEntity(fileCategoryId);
            return model?.FileCategoryName ?? string.Empty;
        }
        /// <summary>
        /// Takes up to count categories, ten by default, with no filter.
        /// </summary>
        public IEnumerable<FileCategory> GetList(int count = 10)
        {
            return GetList(count, PredicateBuilder.True<FileCategory>(), "Order");
        } 
    }
}
