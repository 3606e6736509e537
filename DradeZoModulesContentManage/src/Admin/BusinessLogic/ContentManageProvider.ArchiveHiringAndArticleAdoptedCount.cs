/*
 * Counts cross-site content for the current site over a time window, returning one DataCenterInfo
 * per site. GetArchiveHiringCount counts archives the current site took from other internal sites
 * and then from external sites. GetArticleAdoptedCount counts the current site's own articles that
 * other sites took. Both read the current site from SiteContext and use a left join over all
 * sites, so sites with nothing still appear.
 */
using System.Linq;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class ContentManageProvider : DradeZo.Foundation.Provider.IContentManageProvider, DradeZo.Foundation.Abstractions.IInjectedService
    {
        /// <summary>
        /// Returns the internal per-site counts first, followed by one entry per external site
        /// name, marked with a suffix.
        /// </summary>
        public System.Collections.Generic.IEnumerable<DradeZo.Foundation.Provider.DataCenterInfo> GetArchiveHiringCount(System.Nullable<System.DateTime> beginTime, System.Nullable<System.DateTime> endTime)
        {
            int currentSiteId = SiteContext.Current.SiteId;
            var sites = siteLogic.GetAll().ToList();
            var archives = archiveLogic.GetMany(c => c.SourceSiteId != null && c.NodeId != null && c.Node.NodeType == NodeType.Content
                && c.BelongSiteId == currentSiteId && c.SourceSiteId != currentSiteId
                && c.CreateTime >= beginTime && c.CreateTime <= endTime && c.ExternalSiteId == null);

            // The left join gives a site with no matching archive a group holding a single null,
            // so counting non-null items gives 0 rather than 1. For example, three archives from
            // site A give A a count of 3, and site B with none gets 0. Results are ordered by
            // ascending count.
            var siteCounts = from s in sites
                             join c in archives on s.SiteId equals c.SourceSiteId into j1
                             from j2 in j1.DefaultIfEmpty()
                             group j2 by s into g
                             orderby g.Count(d => d != null)
                             select new DataCenterInfo
                             {
                                 SiteName = g.Key.SiteName,
                                 ContentCount = g.Count(d => d != null)
                             };

            // Loads every external archive and external site into memory. The left join keeps an
            // archive even when its external site is missing, and in that case its name is null.
            var externalArchives = archiveLogic.GetMany(x => x.ExternalSiteId != null).ToList();
            var externalSites = externalSiteLogic.GetAll().ToList();
            var externalContents = (from a in externalArchives
                                    join b in externalSites on a.ExternalSiteId.Value equals b.ExternalSiteId into bb
                                    from b in bb.DefaultIfEmpty()
                                    select new
                                    {
                                        a.ContentId,
                                        a.NodeId,
                                        a.SourceId,
                                        a.SourceSiteId,
                                        a.BelongSiteId,
                                        ExternalSiteName = b?.ExternalSiteName
                                    }).ToList();

            // Only archives whose external site resolved to a name are kept, so the hired archives
            // matched below always carry a name.
            var externalSiteContentIds = externalContents.Where(c => c.ExternalSiteName != null).Select(c => c.ContentId);

            // Selects local, non-external archives in the current site and window whose SourceId
            // points at one of those external archives.
            var hiredArchives = archiveLogic.GetMany(c => c.NodeId != null && c.BelongSiteId != null
                && c.BelongSiteId == SiteContext.Current.SiteId
                && c.CreateTime >= beginTime && c.CreateTime <= endTime && c.ExternalSiteId == null
                && externalSiteContentIds.Contains(c.SourceId)).ToList();

            // An archive whose SourceId matches several external entries appears once for each
            // match.
            var hiredContents = (from p in hiredArchives
                                 join q in externalContents on p.SourceId equals q.ContentId into qq
                                 from q in qq.DefaultIfEmpty()
                                 select new { q.ExternalSiteName, p.ContentId }).ToList();

            // Groups by external site name, so two external sites with the same name are merged
            // into one entry.
            var externalCounts = (from p in hiredContents
                                  group p by p.ExternalSiteName into g
                                  select new DataCenterInfo
                                  {
                                      SiteName = g.Select(o => o.ExternalSiteName).FirstOrDefault() + "（外站）",
                                      ContentCount = g.Count()
                                  }).ToList();

            return siteCounts.Concat(externalCounts);
        }

        /// <summary>
        /// Mirrors the internal half of GetArchiveHiringCount in the other direction: articles
        /// sourced from the current site that belong to another site, counted per belonging site.
        /// </summary>
        public System.Collections.Generic.IEnumerable<DradeZo.Foundation.Provider.DataCenterInfo> GetArticleAdoptedCount(System.Nullable<System.DateTime> beginTime, System.Nullable<System.DateTime> endTime)
        {
            int currentSiteId = SiteContext.Current.SiteId;
            var sites = siteLogic.GetAll().ToList();
            var articles = articleLogic.GetMany(c => c.SourceSiteId != null && c.NodeId != null && c.Node.NodeType == NodeType.Content
                && c.BelongSiteId != currentSiteId && c.SourceSiteId == currentSiteId
                && c.CreateTime >= beginTime && c.CreateTime <= endTime && c.ExternalSiteId == null).ToList();

            // The second DefaultIfEmpty has no effect, because the first already guarantees at
            // least one element. The count is stored in ArticleCount, not ContentCount, and the
            // current site itself always counts 0.
            return from s in sites
                         join c in articles on s.SiteId equals c.BelongSiteId into j1
                         from j2 in j1.DefaultIfEmpty().DefaultIfEmpty()
                         group j2 by s into g
                         orderby g.Count(d => d != null)
                         select new DataCenterInfo
                         {
                             SiteName = g.Key.SiteName,
                             ArticleCount = g.Count(d => d != null)
                         };
        }
    }
}
