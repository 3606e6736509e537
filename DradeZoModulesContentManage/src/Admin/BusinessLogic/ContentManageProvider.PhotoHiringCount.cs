/*
 * Counts photos held by the current site within a creation-time window, for a per-site report. The
 * first tally covers photos sourced from other sites of the group and gives one row per site,
 * including sites with a zero count. The second tally covers photos whose source is a photo tagged
 * with an external site, and gives one row per external site name. The result lists the group-site
 * rows first, then the external rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class ContentManageProvider : IContentManageProvider, IInjectedService
    {
        public IEnumerable<DataCenterInfo> GetPhotoHiringCount(DateTime? beginTime, DateTime? endTime)
        {
            var currentSiteId = SiteContext.Current.SiteId;
            // 站群所有站
            var allSite = siteLogic.GetAll().ToList();
            var photoLogic = this.photoLogic;

            // 站群副站的图片
            var branCollections = photoLogic.GetMany(c => c.SourceSiteId != null && c.NodeId != null && c.Node.NodeType == NodeType.Content
            && c.BelongSiteId == currentSiteId && c.SourceSiteId != currentSiteId && c.CreateTime >= beginTime && c.CreateTime <= endTime
                && c.ExternalSiteId==null);

            //站群副站投稿
            var siteCollections = from s in allSite
                    join j1 in branCollections
                        on s.SiteId equals j1.SourceSiteId into j2
                    from g in j2.DefaultIfEmpty()
                    let collection = g
                    select new
                    {
                        Site = s,
                        Collection = collection
                    };
            // The left join gives a site with no matching photo one row whose collection is null,
            // so counting only non-null entries gives that site zero. Rows are sorted by ascending
            // count. The current site always counts zero because its own photos are excluded
            // above.
            var siteCounts = from g in siteCollections.GroupBy(x => x.Site, x => x.Collection)
                       orderby g.Count(d => d != null)
                       select new DataCenterInfo()
                       {
                           SiteName = g.Key.SiteName,
                           PhotoCount = g.Count(d => d != null)
                       };


            // All externally tagged photos are loaded without the time filter; the window is
            // applied later, to the current site's copies.
            var externalsiteContents = photoLogic.GetMany(x => x.ExternalSiteId != null).ToList();
            var externalsites = externalSiteLogic.GetAll().ToList();

            // The left join keeps photos whose external site id matches no external site, giving
            // them a null name.
            var externalContentSites = (from a in externalsiteContents
                join b in externalsites
                    on a.ExternalSiteId.Value equals b.ExternalSiteId into bb
                from b in bb.DefaultIfEmpty()
                let tpname = b
                select new
                {
                    a.ContentId,
                    a.NodeId,
                    a.SourceId,
                    a.SourceSiteId,
                    a.BelongSiteId,
                    tpname?.ExternalSiteName
                }
            ).ToList();
            // These are ids of externally tagged photos that resolved to a named external site;
            // the next query keeps a current-site photo only if its SourceId is one of them.
            var contentIds =
                 (from a in externalContentSites
                  where a.ExternalSiteName != null
                  select a.ContentId).AsEnumerable();
            //主站投稿
            var collections = photoLogic.GetMany(c => c.NodeId != null &&
            c.BelongSiteId != null && c.BelongSiteId == SiteContext.Current.SiteId && c.CreateTime >= beginTime && c.CreateTime <= endTime
                && c.ExternalSiteId == null && contentIds.Contains(c.SourceId)).ToList();
            // A photo passed the filter only if its SourceId matched a named entry, so the join
            // finds a match and tpname is not null here.
            var hiredContents = from c in collections

                        join q in externalContentSites
                                           on c.SourceId equals q.ContentId into qq
                        from q in qq.DefaultIfEmpty()
                        let tpname = q
                        select new
                        {
                            ExternalSiteName = tpname.ExternalSiteName,
                            ContentId = c.ContentId
                        };
            // For example, three copies sourced from one external site's photos produce a single
            // row with count 3, and a fixed suffix is appended to the site name.
            var externalCounts = (from d in hiredContents.ToList()
                     group d by d.ExternalSiteName into g
                     select new DataCenterInfo()
                     {
                         SiteName = g.Select(o => o.ExternalSiteName).FirstOrDefault() + "（外站）",
                         PhotoCount = g.Count(),
                     }).ToList();
            // siteCounts is still deferred, so the caller's enumeration runs that query; the
            // external counts are already materialized.
            return siteCounts.Concat(externalCounts);
        }
    }
}
