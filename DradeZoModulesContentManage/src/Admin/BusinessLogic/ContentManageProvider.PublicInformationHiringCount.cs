/*
 * Counts, for the current site, the content items created within a time range that came from
 * elsewhere, and returns one count per source. First, items copied from other internal sites are
 * counted per site, and sites with no items still appear with zero. Second, items whose source
 * item belongs to a named external site are counted per external site name. The internal list
 * comes first, then the external list.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class ContentManageProvider : IContentManageProvider, IInjectedService
    {

        /// <summary>
        /// 获取某个时段内，信息的下载数目
        /// </summary>
        public IEnumerable<DataCenterInfo> GetPublicInformationHiringCount(System.DateTime? beginTime, System.DateTime? endTime)
        {
            // Read once so that the internal query filters against one fixed id.
            var currentSiteId = SiteContext.Current.SiteId;
            // Every site is loaded, so a site with no matching items still gets a row with a zero
            // count.
            var siteList = siteLogic.GetAll().ToList();

            /* 外部的信息服务站点 */
            var outSites = publicInformationLogic
                .GetMany(c => c.SourceSiteId != null && c.NodeId != null
                                                     && c.Node.NodeType == NodeType.Content
                                                     && c.BelongSiteId == currentSiteId
                                                     && c.SourceSiteId != currentSiteId
                                                     && c.CreateTime >= beginTime
                                                     && c.CreateTime <= endTime
                                                     && c.ExternalSiteId == null);
            // This is a left join of sites to items. A site with no items yields one null entry,
            // which Count(d => d != null) excludes. For example, site A with 3 items and site B
            // with none gives B=0, then A=3, in ascending order. This query is not run until the
            // result is enumerated.
            var result = siteList.GroupJoin(outSites,
                    s => s.SiteId,
                    c => c.SourceSiteId,
                    (s, j1) => new { s, j1 })
                .SelectMany(a => a.j1.DefaultIfEmpty(), (a, j2) => new { a, j2 })
                .GroupBy(ww => ww.a.s, w => w.j2)
                .OrderBy(g => g.Count(d => d != null))
                .Select(g => new DataCenterInfo
                {
                    SiteName = g.Key.SiteName,
                    ContentCount = g.Count(d => d != null)
                });

            /* 外部站点 */
            var externalSites = publicInformationLogic.GetMany(x => x.ExternalSiteId != null).ToList();
            // External site records are loaded once to look up names for the join below.
            var externalSiteList = externalSiteLogic.GetAll().ToList();
            // This is a left join, so an item whose ExternalSiteId has no matching external site
            // record gets a null ExternalSiteName.
            var externalSiteContents =
                (from a in externalSites
                    join b in externalSiteList on a.ExternalSiteId.Value equals b.ExternalSiteId into bb
                    from c in bb.DefaultIfEmpty()
                    select new
                    {
                        a.ContentId,
                        a.NodeId,
                        a.SourceId,
                        a.SourceSiteId,
                        a.BelongSiteId,
                        ExternalSiteName = c?.ExternalSiteName
                    }).ToList();
            // Only items with a resolved external site name are kept, which limits the next query
            // to copies of named external items.
            var externalSiteContentIds = externalSiteContents
                .Where(c => c.ExternalSiteName != null)
                .Select(c => c.ContentId);

            // These are current-site copies created in the range whose SourceId is one of the
            // named external item ids.
            var contents = publicInformationLogic
                .GetMany(c => c.NodeId != null
                              && c.BelongSiteId != null
                              && c.BelongSiteId == SiteContext.Current.SiteId
                              && c.CreateTime >= beginTime
                              && c.CreateTime <= endTime
                              && c.ExternalSiteId == null
                              && externalSiteContentIds.Contains(c.SourceId)).ToList();
            // Each copy matches its source by SourceId equals ContentId. Because of the Contains
            // filter above, each copy has at least one match with a name.
            var hiredContents = contents.GroupJoin(externalSiteContents,
                    p => p.SourceId,
                    q => q.ContentId,
                    (p, qq) => new {p, qq})
                .SelectMany(a => a.qq.DefaultIfEmpty(), (a, q) => new {q.ExternalSiteName, p = a.p.ContentId})
                .ToList();
            // Copies are counted per external site name, and the name gets a marker suffix that
            // sets it apart from internal site names.
            var externalCounts = hiredContents.GroupBy(p => p.ExternalSiteName).Select(g => new DataCenterInfo
            {
                SiteName = g.Select(o => o.ExternalSiteName).FirstOrDefault() + "（外站）",
                ContentCount = g.Count()
            }).ToList();

            /* 结果数据 */
            return result.Concat(externalCounts);
        }
    }
}
