/*
 * Deletes theme categories through a cached repository. BatchDelete turns each id into a stub
 * entity, and Delete reloads the stored row with its PublicInformations, passes it to the base
 * Delete and clears the cache.
 */
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;
using DradeZo.Foundation.Data;
using System.Linq;


namespace DradeZo.Modules.ContentManage.Data
{
    public class ThemeCategoryRepository : GenericCachedRepository<ThemeCategory, ContentManageDbContext>
    {
        public ThemeCategoryRepository(ContentManageDbContext dbContext, IPowerCache powerCache) : base(dbContext, powerCache)
        {
        }

        /// <inheritdoc />
        public override void BatchDelete(ICollection<int> ids)
        {
            foreach (var id in ids)
            {
                // Only the key is set, because Delete uses nothing from the stub except
                // ThemeCategoryId.
                var entity = new ThemeCategory { ThemeCategoryId = id };
                Delete(entity);
                ClearCache();
            }
        }

        /// <inheritdoc />
        public override void Delete(ThemeCategory entity)
        {
            // SingleOrDefault yields null when no row has this id, and base.Delete then receives
            // that null.
            entity = DbContext.ThemeCategories
                .Include(tc => tc.PublicInformations)
#pragma warning disable IDE0060
                .SingleOrDefault(tc => tc.ThemeCategoryId == entity.ThemeCategoryId);
#pragma warning restore IDE0060
            base.Delete(entity);

            ClearCache();
        }
    }
}
