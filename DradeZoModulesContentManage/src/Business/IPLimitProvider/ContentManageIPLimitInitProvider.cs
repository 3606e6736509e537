/*
 * Builds two in-memory caches of IP-restricted routes at startup: one of content items and one of
 * nodes. Articles, generic content, photos, videos, public information and archives that carry a
 * non-empty IP limit become ContentIPLimitCacheModel entries. Nodes with both an IP limit and a
 * route become NodeIPLimitCacheModel entries. Before each list is stored through its
 * RequestFilteringCacheHelper, AddSubdomain rewrites the routes of sites reached by path so that
 * they include the site's subdomain segment. The caches hold routes and ids only, not the limit
 * strings themselves.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.RequestFiltering;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Services;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Business.IPLimitProvider;

public class ContentManageIPLimitInitProvider : IInjectedService
{
    private readonly SiteService siteService;
    private readonly ArticleService articleService;

    private readonly ContentService contentService;

    private readonly PhotoService photoService;

    private readonly VideoService videoService;
    private readonly PublicInformationService publicInformationService;
    private readonly ArchiveService archiveService;
    private readonly NodeService nodeService;
    private readonly SiteLogic siteLogic;
    private readonly RequestFilteringCacheHelper<ContentIPLimitCacheModel> contentIPLimitCacheModelHelper;

    private readonly RequestFilteringCacheHelper<NodeIPLimitCacheModel> nodeIPLimitCacheModelHelper;

    public ContentManageIPLimitInitProvider(SiteService siteService, ArticleService articleService, ContentService contentService, PhotoService photoService, VideoService videoService, PublicInformationService publicInformationService, ArchiveService archiveService, NodeService nodeService, SiteLogic siteLogic, RequestFilteringCacheHelper<ContentIPLimitCacheModel> contentIPLimitCacheModelHelper, RequestFilteringCacheHelper<NodeIPLimitCacheModel> nodeIPLimitCacheModelHelper)
    {
        this.siteService = siteService;
        this.articleService = articleService;
        this.contentService = contentService;
        this.photoService = photoService;
        this.videoService = videoService;
        this.publicInformationService = publicInformationService;
        this.archiveService = archiveService;
        this.nodeService = nodeService;
        this.siteLogic = siteLogic;
        this.contentIPLimitCacheModelHelper = contentIPLimitCacheModelHelper;
        this.nodeIPLimitCacheModelHelper = nodeIPLimitCacheModelHelper;
    }

    /// <summary>
    /// Nothing is loaded when siteService returns null or no sites, so the existing caches stay as
    /// they were.
    /// </summary>
    public void Init()
    {
        IEnumerable<Common.Models.Site> sites = siteService.GetAll();
        if (sites != null && sites.Any())
        {
            // Each query keeps only rows whose IPLimit is neither null nor empty. A null
            // BelongSiteId or NodeId becomes 0. The route is stripped of its outer slashes and
            // wrapped in single slashes, so "news/a/" and "/news/a" both become "/news/a/". A null
            // route gives "//".
            List<ContentIPLimitCacheModel> article = articleService.GetMany(x => x.IPLimit != null && x.IPLimit != string.Empty).AsEnumerable()?.Select(x => new ContentIPLimitCacheModel
            {
                SiteId = x.BelongSiteId.GetValueOrDefault(),
                RouteUrl = $"/{x.ContentRouteUrl?.TrimStart('/').TrimEnd('/')}/",
                NodeId = x.NodeId.GetValueOrDefault(),
                ContentId = x.ContentId,
                MoldType = Models.MoldType.Article.ToString()
            }).ToList();

            List<Models.Node> nodes;
            // This is the same list as article under a second name; it heads the combined list
            // below.
            List<ContentIPLimitCacheModel> content = article;
            List<ContentIPLimitCacheModel> contents = contentService.GetMany(x => x.IPLimit != null && x.IPLimit != string.Empty).AsEnumerable()?.Select(x => new ContentIPLimitCacheModel
            {
                SiteId = x.BelongSiteId.GetValueOrDefault(),
                RouteUrl = $"/{x.ContentRouteUrl?.TrimStart('/').TrimEnd('/')}/",
                NodeId = x.NodeId.GetValueOrDefault(),
                ContentId = x.ContentId,
                MoldType = Models.MoldType.Content.ToString()
            }).ToList();

            List<ContentIPLimitCacheModel> photos = photoService.GetMany(x => x.IPLimit != null && x.IPLimit != string.Empty).AsEnumerable()?.Select(x => new ContentIPLimitCacheModel
            {
                SiteId = x.BelongSiteId.GetValueOrDefault(),
                RouteUrl = $"/{x.ContentRouteUrl?.TrimStart('/').TrimEnd('/')}/",
                NodeId = x.NodeId.GetValueOrDefault(),
                ContentId = x.ContentId,
                MoldType = Models.MoldType.Photo.ToString()
            }).ToList();
            List<ContentIPLimitCacheModel> videos = videoService.GetMany(x => x.IPLimit != null && x.IPLimit != string.Empty).AsEnumerable()?.Select(x => new ContentIPLimitCacheModel
            {
                SiteId = x.BelongSiteId.GetValueOrDefault(),
                RouteUrl = $"/{x.ContentRouteUrl?.TrimStart('/').TrimEnd('/')}/",
                NodeId = x.NodeId.GetValueOrDefault(),
                ContentId = x.ContentId,
                MoldType = Models.MoldType.Video.ToString()
            }).ToList();

            List<ContentIPLimitCacheModel> pis = publicInformationService.GetMany(x => x.IPLimit != null && x.IPLimit != string.Empty).AsEnumerable()?.Select(x => new ContentIPLimitCacheModel
            {
                SiteId = x.BelongSiteId.GetValueOrDefault(),
                RouteUrl = $"/{x.ContentRouteUrl?.TrimStart('/').TrimEnd('/')}/",
                NodeId = x.NodeId.GetValueOrDefault(),
                ContentId = x.ContentId,
                MoldType = Models.MoldType.PublicInformation.ToString()
            }).ToList();
            List<ContentIPLimitCacheModel> archives = archiveService.GetMany(x => x.IPLimit != null && x.IPLimit != string.Empty)
                .AsEnumerable()?.Select(x => new ContentIPLimitCacheModel
                {
                    SiteId = x.BelongSiteId.GetValueOrDefault(),
                    RouteUrl = $"/{x.ContentRouteUrl?.TrimStart('/').TrimEnd('/')}/",
                    NodeId = x.NodeId.GetValueOrDefault(),
                    ContentId = x.ContentId,
                    MoldType = Models.MoldType.Archive.ToString()
                }).ToList();
            // Entries are appended in this order: articles, content, photos, videos, public
            // information, archives. Duplicates across sources are kept.
            List<ContentIPLimitCacheModel> ipLimitCaches = content?.Concat(contents)?.Concat(photos)?.Concat(videos)?.Concat(pis)?.Concat(archives)?.ToList();

            // SetCaches is skipped when no item has a limit, so an empty result never replaces the
            // content cache.
            if (ipLimitCaches != null && ipLimitCaches.Any())
            {
                AddSubdomain(ipLimitCaches);
                contentIPLimitCacheModelHelper.SetCaches(ipLimitCaches);
            }

            // The route filter guarantees NodeRouteUrl is non-null, which the projection below
            // relies on. The sort puts deeper nodes first and, within one depth, longer routes
            // first. For example, depth 3 "/a/b/c" comes before depth 2 "/a/b/", and that order is
            // carried into the cache list.
            nodes = nodeService.GetMany(x => x.IPLimit != null && x.IPLimit != string.Empty && x.NodeRouteUrl != null && x.NodeRouteUrl != string.Empty).
                    OrderByDescending(x => x.Depth).ThenByDescending(x => x.NodeRouteUrl.Length)?.ToList();

            if (nodes != null && nodes.Any())
            {
                // Routes are normalised the same way as content routes, and the node's Depth is
                // kept alongside them.
                List<NodeIPLimitCacheModel> caches = nodes.Select(x => new NodeIPLimitCacheModel
                {
                    SiteId = x.SiteId,
                    RouteUrl = $"/{x.NodeRouteUrl.TrimStart('/').TrimEnd('/')}/",
                    NodeId = x.NodeId,
                    Depth = x.Depth
                }).ToList();
                // As with content, the node cache is only written when at least one node
                // qualified.
                if (caches != null && caches.Any())
                {
                    AddSubdomain(caches);
                    nodeIPLimitCacheModelHelper.SetCaches(caches);
                }
            }
        }
    }

    //为缓存添加二级域名
    private void AddSubdomain<T>(List<T> cacheModeList) where T : RequestFilteringCacheModel
    {
        // This runs one site lookup per entry and changes the entries in place. Only sites whose
        // ForegroundAccessMode is Path are changed. For example, with subdomain "en" the route
        // "/news/" becomes "/en/news/". Entries whose site is not found, or is reached another
        // way, keep their route unchanged.
        foreach (T cacheMode in cacheModeList)
        {
            Common.Models.Site site = siteLogic.GetEntity(x => x.SiteId == cacheMode.SiteId);
            if (site != null && site.ForegroundAccessMode == Foundation.Web.ForegroundAccessMode.Path)
            {
                cacheMode.RouteUrl = $"/{site.Subdomain}{cacheMode.RouteUrl}";
            }
        }
    }
}
