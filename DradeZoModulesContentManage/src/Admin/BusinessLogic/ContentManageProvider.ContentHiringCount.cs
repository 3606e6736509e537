/*
 * Counts, for the current site, how much content it took from other sources within a time range,
 * giving one row per source site. Internal rows come from content copied from other local sites.
 * External rows come from copies of items that were imported from an external site. Both parts
 * filter on SiteContext.Current.SiteId.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;

using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class ContentManageProvider : IContentManageProvider, IInjectedService
    {
        public IEnumerable<DataCenterInfo> GetContentHiringCount(DateTime? beginTime, DateTime? endTime)
        {
            #region 内部获取量
            var siteId = SiteContext.Current.SiteId;
            var sites = siteLogic.GetAll().ToList();
            // Content counts only if it sits under a Content-type node, belongs to this site, came
            // from a different site, was created within the range and was not imported from
            // outside.
            var query = contentLogic.GetMany(c =>
                c.SourceSiteId != null && c.NodeId != null &&
                c.Node.NodeType == NodeType.Content &&
                c.BelongSiteId == siteId &&
                c.SourceSiteId != siteId &&
                c.CreateTime >= beginTime && c.CreateTime <= endTime &&
                c.ExternalSiteId == null);
            // The left join keeps every site, so a site with nothing hired still gets a row with
            // count 0. This includes the current site, which the filter excludes as a source.
            // DefaultIfEmpty nulls are skipped when counting, and rows are ordered by ascending
            // count.
            var result = sites.GroupJoin(query, s => s.SiteId, c => c.SourceSiteId,
                (s, j1) => new { s, j1 }).SelectMany(a => a.j1.DefaultIfEmpty(), (a, j2) => new { a, j2 })
                .GroupBy(a => a.a.s, a => a.j2).OrderBy(g => g.Count(d => d != null)).Select(g =>
                    new DataCenterInfo() { SiteName = g.Key.SiteName, ContentCount = g.Count(d => d != null) });

            #endregion

            #region 外部获取量

            // Imported content is loaded without a time filter; the range is applied later to this
            // site's copies.
            var contents = contentLogic.GetMany(x => x.ExternalSiteId != null).ToList();
            var externalSites = externalSiteLogic.GetAll().ToList();
            // The left join attaches each item's external site name, or null when no external site
            // record matches.
            var contentList = contents.GroupJoin(externalSites, a => a.ExternalSiteId.Value, b => b.ExternalSiteId,
                (a, bb) => new { a, bb }).SelectMany(a => a.bb.DefaultIfEmpty(),
                (a, b) => new { a.a.ContentId, a.a.NodeId, a.a.SourceId, a.a.SourceSiteId, a.a.BelongSiteId, ExternalSiteName = b == null ? null : b.ExternalSiteName }).ToList();


            var externalSiteContentIds = contentList.Where(c => c.ExternalSiteName != null).Select(c => c.ContentId);
            var belongContents = contentLogic.GetMany(c => c.NodeId != null && c.BelongSiteId != null && c.BelongSiteId == SiteContext.Current.SiteId &&
                                                            c.CreateTime >= beginTime && c.CreateTime <= endTime && c.ExternalSiteId == null &&
                                                            externalSiteContentIds.Contains(c.SourceId)).ToList();

            // Pairs each local copy with its imported source item through SourceId to get that
            // item's external site name.
            var hiredContents = (from p in belongContents
                      join q in contentList on p.SourceId equals q.ContentId into qq
                      from q in qq.DefaultIfEmpty()
                      select new { q.ExternalSiteName, p.ContentId }).ToList();


            // Each external site name gets one row. For example, three copies from site X give
            // SiteName "X（外站）" and ContentCount 3. These rows are not sorted.
            var externalCounts = hiredContents.GroupBy(p => p.ExternalSiteName).Select(
                g => new DataCenterInfo()
                {
                    SiteName = g.Select(o => o.ExternalSiteName).FirstOrDefault() + "（外站）",
                    ContentCount = g.Count()
                }).ToList();

            #endregion

            // External rows follow the internal ones.
            return result.Concat(externalCounts);
        }
    }
}
