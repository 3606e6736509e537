/*
 * Builds per-item statistics for articles and photos submitted by one site, each row marked with
 * whether the default site adopted it. Both methods follow the same path: start from an
 * always-true predicate, optionally narrow it to a date window, then restrict it to the given
 * source site. The filtered set is projected into StatisticalContentManage rows. Adoption is found
 * by a sub-lookup on the same table for approved rows in the default site that point back to the
 * item.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class StatisticalRecordLogic : BaseLogic<StatisticalRecord, GenericRepository<StatisticalRecord, ContentManageDbContext>>
    {
        private IEnumerable<StatisticalContentManage> GetStatisticalArticleData(DateTime? startDate, DateTime? endDate, int siteId)
        {
            System.Linq.Expressions.Expression<Func<Article, bool>> queryCriteria = a => true;
            // The date window applies only when both bounds are given, and endDate is exclusive:
            // start 1 March, end 2 March keeps only 1 March.
            if (startDate.HasValue && endDate.HasValue)
            {
                queryCriteria = queryCriteria.And(a => a.CreateTime >= startDate && a.CreateTime < endDate);
            }
            // Keeps rows whose SourceSiteId is siteId and whose BelongSiteId is null.
            queryCriteria = queryCriteria.And(a => a.SourceSiteId == siteId && a.BelongSiteId == null);
            // Read into a local before the projection, so the sub-lookups compare against a plain
            // value.
            var defaultSiteId = siteLogic.GetDefaultSite().SiteId;
            var query = ArticleDb.Where(queryCriteria);

            // IsAdopt and UsedTime both look for an approved default-site article whose SourceId
            // equals this ContentId; the DateTime? cast lets UsedTime come out null when none
            // matches.
            var result = query
                .Select(a => new StatisticalContentManage
                {
                    ContentId = a.ContentId,
                    SourceContentId = a.SourceId,
                    ContentCategory = ContentCategory.Article,
                    ContentTitle = a.Title,
                    SourceSiteId = a.SourceSiteId ?? 0,
                    SubmitTime = a.CreateTime,
                    IsAdopt = ArticleDb.Any(x => x.SourceId == a.ContentId && x.BelongSiteId == defaultSiteId && x.Status == Status.Approve),
                    UsedTime = (DateTime?)ArticleDb.FirstOrDefault(x => x.SourceId == a.ContentId && x.BelongSiteId == defaultSiteId && x.Status == Status.Approve).CreateTime
                });

            return result;
        }

        private IEnumerable<StatisticalContentManage> GetStatisticalPhotoData(DateTime? startDate, DateTime? endDate, int siteId)
        {
            System.Linq.Expressions.Expression<Func<Photo, bool>> queryCriteria = p => true;
            if (startDate.HasValue && endDate.HasValue)
            {
                queryCriteria = queryCriteria.And(p => p.CreateTime >= startDate && p.CreateTime < endDate);
            }
            queryCriteria = queryCriteria.And(p => p.SourceSiteId == siteId && p.BelongSiteId == null);
            var defaultSiteId = siteLogic.GetDefaultSite().SiteId;//默认站点
            var query = PhotoDb.Where(queryCriteria);

            // Same projection as for articles, with the adoption lookups run against PhotoDb.
            return query.Select(p => new StatisticalContentManage
            {
                ContentId = p.ContentId,
                SourceContentId = p.SourceId,
                ContentCategory = ContentCategory.Photo,
                ContentTitle = p.Title,
                SourceSiteId = p.SourceSiteId ?? 0,
                SubmitTime = p.CreateTime,
                IsAdopt = PhotoDb.Any(x => x.SourceId == p.ContentId && x.BelongSiteId == defaultSiteId && x.Status == Status.Approve),
                UsedTime = (DateTime?)PhotoDb.FirstOrDefault(x => x.SourceId == p.ContentId && x.BelongSiteId == defaultSiteId && x.Status == Status.Approve).CreateTime
            });
        }
    }
}
