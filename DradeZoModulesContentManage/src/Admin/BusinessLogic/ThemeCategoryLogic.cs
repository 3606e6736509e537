/*
 * Deletes theme categories by id without loading them first, then saves and clears the cache held
 * by the CachedBaseLogic base.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Data;
namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic {
    public class ThemeCategoryLogic : CachedBaseLogic<ThemeCategory, ThemeCategoryRepository> {
        public ThemeCategoryLogic(ThemeCategoryRepository repository) : base(repository) { }

        public override void Delete(int id) {
            // This is a stub carrying only the key, so the repository can mark the row deleted
            // without a read.
            var entity = new ThemeCategory(){ThemeCategoryId = id};
            Repository.Delete(entity);
            Save();
            // The cache is cleared only after Save succeeds.
            ClearCache();
        }
    }
}
