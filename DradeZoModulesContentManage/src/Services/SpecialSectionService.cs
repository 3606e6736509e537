/*
 * Cached service for SpecialSection entities that adds one paged query over the sections of one
 * site.
 */
using System.Collections.Generic;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    public class SpecialSectionService : CachedBaseService<SpecialSection, ContentManageDbContext>
    {
        public SpecialSectionService(GenericCachedRepository<SpecialSection, ContentManageDbContext> repository, IPowerCache powerCache) :
            base(repository, powerCache)
        {
        }

        /// <summary>
        /// Keeps only the sections whose parent Special has the given siteId, sorted by SpecialId,
        /// with outputCount passed to GetPagedList.
        /// </summary>
        public IEnumerable<SpecialSection> GetSpecialSectionPageList(int siteId, int outputCount, int page)
        {
            IOrderByExpression<SpecialSection> sortExpression = new OrderByExpression<SpecialSection, int>(p => p.SpecialId, true);
            return GetPagedList(outputCount,
                m => m.Special.SiteId == siteId, sortExpression);
        }
    }
}
