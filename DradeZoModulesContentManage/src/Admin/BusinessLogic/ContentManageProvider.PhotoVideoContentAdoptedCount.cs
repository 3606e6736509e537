/*
 * Counts, for each site, the photos, videos and contents that the current site supplied and that
 * other sites adopted within a time range. Each method loads its filtered items into a list once.
 * It then left-joins every site to those items by owning site, so a site with no adopted items
 * still appears with a count of zero. Results are sorted by ascending count, and each method sets
 * only its own count property on DataCenterInfo.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class ContentManageProvider : IContentManageProvider, IInjectedService
    {
        public IEnumerable<DataCenterInfo> GetPhotoAdoptedCount(DateTime? beginTime, DateTime? endTime)
        {
            // The current site is read once from the ambient context and used as the source site
            // in the filter below.
            var currentSiteId = SiteContext.Current.SiteId;
            var sites = siteLogic.GetAll().ToList();
            // The filter keeps items that came from the current site but belong to another site,
            // sit under a content-type node, were created inside the inclusive time range, and
            // have no external site. Because of this, the current site's own row always counts
            // zero.
            var photos = photoLogic.GetMany(c => c.SourceSiteId != null && c.NodeId != null && c.Node.NodeType == NodeType.Content
                                                    && c.BelongSiteId != currentSiteId && c.SourceSiteId == currentSiteId
                                                                    && c.CreateTime >= beginTime && c.CreateTime <= endTime && c.ExternalSiteId == null).ToList();
            // DefaultIfEmpty adds one null for a site with no matches, so counting only non-null
            // entries gives 0 instead of 1. For example, site A with three photos and site B with
            // none give A=3 and B=0, and B is returned first.
            var result = from s in sites
                    join j1 in photos on s.SiteId equals j1.BelongSiteId into j2
                    from c in j2.DefaultIfEmpty()
                    group c by s
                    into g
                    orderby g.Count(d => d != null)
                    select new DataCenterInfo { SiteName = g.Key.SiteName, PhotoCount = g.Count(d => d != null) };
            // The query is deferred, so it runs over the already-loaded lists each time the result
            // is enumerated.
            return result;
        }

        public IEnumerable<DataCenterInfo> GetVideoAdoptedCount(DateTime? beginTime, DateTime? endTime)
        {
            var currentSiteId = SiteContext.Current.SiteId;
            var sites = siteLogic.GetAll().ToList();
            // This uses the same filter as the photo count, applied to videos.
            var videos = videoLogic.GetMany(c => c.SourceSiteId != null && c.NodeId != null && c.Node.NodeType == NodeType.Content
                                                     && c.BelongSiteId != currentSiteId && c.SourceSiteId == currentSiteId
                                                                    && c.CreateTime >= beginTime && c.CreateTime <= endTime && c.ExternalSiteId == null).ToList();
            return from s in sites
                    join j1 in videos on s.SiteId equals j1.BelongSiteId into j2
                    from c in j2.DefaultIfEmpty()
                    group c by s
                    into g
                    orderby g.Count(d => d != null)
                    select new DataCenterInfo { SiteName = g.Key.SiteName, VideoCount = g.Count(d => d != null) };
        }

        public IEnumerable<DataCenterInfo> GetContentAdoptedCount(DateTime? beginTime, DateTime? endTime)
        {
            var currentSiteId = SiteContext.Current.SiteId;
            var sites = siteLogic.GetAll().ToList();
            // This uses the same filter again, applied to general content items.
            var contents = contentLogic.GetMany(c => c.SourceSiteId != null && c.NodeId != null && c.Node.NodeType == NodeType.Content
                                                      && c.BelongSiteId != currentSiteId && c.SourceSiteId == currentSiteId
                                                                    && c.CreateTime >= beginTime && c.CreateTime <= endTime && c.ExternalSiteId == null).ToList();
            // This uses the same left join, grouping and ascending order as above, and sets only
            // ContentCount.
            return from s in sites
                    join j1 in contents on s.SiteId equals j1.BelongSiteId into j2
                    from c in j2.DefaultIfEmpty()
                    group c by s
                    into g
                    orderby g.Count(d => d != null)
                    select new DataCenterInfo { SiteName = g.Key.SiteName, ContentCount = g.Count(d => d != null) };
        }
    }
}
