/*
 * Counts the videos the current site received from other sources within a time window, giving one
 * entry per site and one per external site. Site counts come from a left join of every site
 * against qualifying videos, so sites with none still appear. External counts trace each
 * current-site video back through SourceId to a video that carries a named external site. The site
 * list, in ascending count order, comes before the external list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic;

public partial class ContentManageProvider : IContentManageProvider, IInjectedService
{
    public IEnumerable<DataCenterInfo> GetVideoHiringCount(DateTime? beginTime, DateTime? endTime)
    {
        var belongSiteId = SiteContext.Current.SiteId;
        var sites = siteLogic.GetAll().ToList();
        // Keeps only content-node videos copied into the current site from another site, excluding
        // rows that carry an ExternalSiteId themselves.
        var query = videoLogic.GetMany(c => c.SourceSiteId != null && c.NodeId != null
                                                                    && c.Node.NodeType == NodeType.Content &&
                                                                    c.BelongSiteId == belongSiteId
                                                                    && c.SourceSiteId != belongSiteId &&
                                                                    c.CreateTime >= beginTime &&
                                                                    c.CreateTime <= endTime && c.ExternalSiteId == null);
        // The left join yields a null d for sites with no matching videos, which is why counting
        // skips nulls: such a site gets 0 rather than 1.
        var siteInfo = from s in sites
            join j1 in query on s.SiteId equals j1.SourceSiteId into j2
            from d in j2.DefaultIfEmpty()
            select new { s, d };
        var siteCounts = siteInfo.GroupBy(g => g.s, g => g.d).OrderBy(g => g.Count(d => d != null)).Select(g => new DataCenterInfo
        {
            SiteName = g.Key.SiteName,
            VideoCount = g.Count(d => d != null)
        });
        // Loads every video tagged with an external site and attaches that site's name, or null
        // when no external site record matches.
        var externalContents = (from c in videoLogic.GetMany(x => x.ExternalSiteId != null).ToList()
            join b in externalSiteLogic.GetAll().ToList() on c.ExternalSiteId.Value equals b.ExternalSiteId into bb
            from bbb in bb.DefaultIfEmpty()
            select new { c.ContentId, c.NodeId, c.SourceId, c.SourceSiteId, c.BelongSiteId, ExternalSiteName = bbb?.ExternalSiteName }).ToList();
        // Dropping null names here keeps videos whose external site is unknown out of the counts.
        var externalSiteContentIds = externalContents.Where(c => c.ExternalSiteName != null).Select(c => c.ContentId);

        var externalSiteQuery = videoLogic.GetMany(c => c.NodeId != null && c.BelongSiteId != null &&
                                                        c.BelongSiteId == SiteContext.Current.SiteId
                                                        && c.CreateTime >= beginTime && c.CreateTime <= endTime &&
                                                        c.ExternalSiteId == null && externalSiteContentIds.Contains(c.SourceId)).ToList();
        var externalSiteInfo = from p in externalSiteQuery
            join q in externalContents on p.SourceId equals q.ContentId into qq
            from qqq in qq.DefaultIfEmpty()
            select new { qqq.ExternalSiteName, p.ContentId };
        
        // For example, three current-site videos whose sources came from external site X produce
        // one entry "X（外站）" with count 3.
        var externalCounts = externalSiteInfo.GroupBy(p => p.ExternalSiteName).Select(g => new DataCenterInfo
        {
            SiteName = g.Select(o => o.ExternalSiteName).FirstOrDefault() + "（外站）",
            VideoCount = g.Count()
        }).ToList();
        return siteCounts.Concat(externalCounts);
    }
}
