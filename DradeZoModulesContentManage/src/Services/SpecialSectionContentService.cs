/*
 * Uncached service for SpecialSectionContent entities over a plain repository; it adds nothing
 * beyond the base service it passes that repository to.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    public class SpecialSectionContentService : BaseService<SpecialSectionContent, GenericRepository<SpecialSectionContent, ContentManageDbContext>>
    {
        public SpecialSectionContentService(GenericRepository<SpecialSectionContent, ContentManageDbContext> repository)
            : base(repository)
        {
        }
    }
}
