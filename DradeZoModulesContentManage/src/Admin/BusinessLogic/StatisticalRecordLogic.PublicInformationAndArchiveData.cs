/*
 * Builds statistics queries over public information and archive items that one site submitted and
 * that do not yet belong to any site, and flags whether the default site has adopted each item.
 * Both methods follow the same path. They combine an always-true seed with an optional date range
 * and site conditions, then project each match while looking up an approved copy in the default
 * site whose SourceId points back to it. The returned queries are deferred and run only when
 * enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Data;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class StatisticalRecordLogic : BaseLogic<StatisticalRecord, GenericRepository<StatisticalRecord, ContentManageDbContext>>
    {
        private IEnumerable<StatisticalContentManage> GetStatisticalPublicInformationData(DateTime? startDate, DateTime? endDate, int siteId)
        {
            // The always-true seed gives the later And calls something to combine with, so with no
            // dates only the site filter applies.
            var newNumberQueryExpression = (Expression<Func<PublicInformation, bool>>)(a => true);
            // The range is applied only when both bounds are given; a single bound is ignored.
            if (startDate.HasValue && endDate.HasValue)
            {
                // The range is half-open: a start of 1 March and an end of 1 April keep items
                // created on 31 March but not 1 April.
                newNumberQueryExpression = newNumberQueryExpression.And(a => a.CreateTime >= startDate.Value && a.CreateTime < endDate.Value);
            }
            // Requiring a null BelongSiteId keeps original submissions and excludes the adopted
            // copies, which have BelongSiteId set.
            newNumberQueryExpression = newNumberQueryExpression.And(a => a.SourceSiteId == siteId && a.BelongSiteId == null);

            // The default site is read once before the query is built, and its id is captured as a
            // value in the expressions.
            var defaultSiteId = siteLogic.GetDefaultSite().SiteId;

            return from a in PublicInformationDb.Where(newNumberQueryExpression)
                       select new StatisticalContentManage
                       {
                           ContentId = a.ContentId,
                           SourceContentId = a.SourceId,
                           ContentCategory = ContentCategory.PublicInformation,
                           ContentTitle = a.Title,
                           SourceSiteId = a.SourceSiteId ?? 0,
                           SubmitTime = a.CreateTime,
                           IsAdopt = PublicInformationDb.Any(x => x.SourceId == a.ContentId && x.BelongSiteId == defaultSiteId && x.Status == Status.Approve),
                           UsedTime = PublicInformationDb.FirstOrDefault(x => x.SourceId == a.ContentId && x.BelongSiteId == defaultSiteId && x.Status == Status.Approve).CreateTime
                       };
        }

        /// <summary>
        /// Mirrors the public information query for archives, with the same filter and adoption
        /// rules.
        /// </summary>
        private IEnumerable<StatisticalContentManage> GetStatisticalArchiveData(DateTime? startDate, DateTime? endDate, int siteId)
        {
            var newNumberQueryExpression = (Expression<Func<Archive, bool>>)(a => true);
            if (startDate.HasValue && endDate.HasValue)
            {
                newNumberQueryExpression = newNumberQueryExpression.And(a => a.CreateTime >= startDate.Value && a.CreateTime < endDate.Value);
            }
            newNumberQueryExpression = newNumberQueryExpression.And(a => a.SourceSiteId == siteId && a.BelongSiteId == null);

            var defaultSiteId = siteLogic.GetDefaultSite().SiteId;

            return from a in ArchiveDb.Where(newNumberQueryExpression)
                       select new StatisticalContentManage
                       {
                           ContentId = a.ContentId,
                           SourceContentId = a.SourceId,
                           ContentCategory = ContentCategory.Archive,
                           ContentTitle = a.Title,
                           SourceSiteId = a.SourceSiteId ?? 0,
                           SubmitTime = a.CreateTime,
                           IsAdopt = ArchiveDb.Any(x => x.SourceId == a.ContentId && x.BelongSiteId == defaultSiteId && x.Status == Status.Approve),
                           UsedTime = ArchiveDb.FirstOrDefault(x => x.SourceId == a.ContentId && x.BelongSiteId == defaultSiteId && x.Status == Status.Approve).CreateTime
                       };
        }
    }
}
