/*
 * Cached logic for archive categories that replaces the base delete with a key-only removal
 * followed by a cache clear.
 */
namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    using DradeZo.Foundation.Web;
    using DradeZo.Modules.ContentManage.Data;
    using DradeZo.Modules.ContentManage.Models;

    /// <summary>
    /// 归档信息类别服务逻辑
    /// </summary>
    public class ArchiveCategoryLogic : CachedBaseLogic<ArchiveCategory, ArchiveCategoryRepository>
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ArchiveCategoryLogic(ArchiveCategoryRepository repository)
           : base(repository)
        {
        }

        /// <summary>
        /// 删除一个
        /// </summary>
        public override void Delete(int id)
        {
            // The entity is built with only its key set, so no lookup happens here before the
            // delete.
            var model = new ArchiveCategory { ArchiveCategoryId = id };
            Repository.Delete(model);
            Save();
            // The cache is cleared after Save so cached category data no longer holds the removed
            // row.
            ClearCache();
        }
    }
}
