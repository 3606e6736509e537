/*
 * Deletes file categories by id through their repository and clears the category cache afterwards.
 */
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 文件分类业务类
    /// </summary>
    public class FileCategoryLogic : CachedBaseLogic<FileCategory, FileCategoryRepository>
    {
        public FileCategoryLogic(FileCategoryRepository repository) : base(repository)
        {

        }
        #region override void Delete(int id)

        public override void Delete(int id)
        {
            // Deletes through a stub that carries only the id, so no row is read first; Save
            // commits the delete before the cache is cleared.
            var fileCategory = new FileCategory
            {
                FileCategoryId =id
            };
            Repository.Delete(fileCategory);
            Save();
            ClearCache();
        }

        #endregion
    }
}
