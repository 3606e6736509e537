/*
 * Exposes stored ArticleImportHistory records through the shared BaseLogic operations and adds no
 * rules of its own.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class ArticleImportHistoryLogic : BaseLogic<ArticleImportHistory, GenericRepository<ArticleImportHistory, ContentManageDbContext>>
    {
        /// <summary>
        /// The repository goes straight to the base class; this class keeps no state.
        /// </summary>
        public ArticleImportHistoryLogic(GenericRepository<ArticleImportHistory, ContentManageDbContext> repository) : base(repository)
        {
        }
    }
}
