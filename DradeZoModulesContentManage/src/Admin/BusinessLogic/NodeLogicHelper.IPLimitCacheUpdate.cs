/*
 * Rebuilds the in-memory route-URL caches for nodes and contents after a site's route URLs change.
 * The incoming URLs are de-duplicated and sorted, then each is prefixed with the site's path
 * segment when the site is reached by path. Finally, each is merged into the node cache and the
 * content cache held by the two cache helpers. A cache is rewritten only when it is empty or
 * missing, or when at least one incoming URL is not already cached for this site.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.RequestFiltering;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
#pragma warning disable 1591


namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class NodeLogicHelper : IInjectedService
    {
        private static readonly int DeleteCachePageSize = 100;
        private static readonly object Locker = new object();

        private void UpdateIPLimitCacheForUpdateRouteUrl(int siteId, List<NodeIPLimitCacheModel> nodeRouteUrls, List<ContentIPLimitCacheModel> allContentRouteUrls)
        {
            nodeRouteUrls = nodeRouteUrls.Distinct().ToList();
            allContentRouteUrls = allContentRouteUrls.Distinct().ToList();

            //同一个栏目，地址相同，选择深度较深的（多添加），url长度较长的（多添加），即按深度降序，地址长度降序

            nodeRouteUrls = nodeRouteUrls.OrderByDescending(x => x.Depth).OrderByDescending(x => x.RouteUrl.Length).ToList();

            //同一个内容，地址相同，选择url长度较长的（多添加），即按地址长度降序
            allContentRouteUrls = allContentRouteUrls.OrderByDescending(x => x.RouteUrl.Length).ToList();

            #region 拼接站点名称

            using var serviceScope = serviceScopeFactory.CreateScope();
            var site = serviceScope.ServiceProvider.GetService<SiteLogic>().GetEntity(x => x.SiteId == siteId);

            // Stays empty when the site is not found or is not in Path access mode, so URLs get no
            // site prefix.
            var subdomain = string.Empty;

            if (site != null)
            {
                if (site.ForegroundAccessMode == ForegroundAccessMode.Path)
                {
                    subdomain = "/" + site.Subdomain;
                }
            }

            if (nodeRouteUrls != null && nodeRouteUrls.Any())
            {
                for (int i = 0; i < nodeRouteUrls.Count; i++)
                {
                    // Normalises to one leading and one trailing slash. For example, subdomain
                    // "/en" with "news/list/" gives "/en/news/list/".
                    nodeRouteUrls[i].RouteUrl = subdomain + "/" + nodeRouteUrls[i].RouteUrl.TrimStart('/').TrimEnd('/') + "/";
                }
            }

            if (allContentRouteUrls != null && allContentRouteUrls.Any())
            {
                for (int i = 0; i < allContentRouteUrls.Count; i++)
                {
                    allContentRouteUrls[i].RouteUrl = subdomain + "/" + allContentRouteUrls[i].RouteUrl.TrimStart('/').TrimEnd('/') + "/";
                }
            }

            #endregion

            #region 栏目地址缓存

            var nodeIPLimitCacheHelper = nodeIPLimitCacheModelHelper;

            var allNodeIPLimitCache = nodeIPLimitCacheHelper.GetCaches();

            if (allNodeIPLimitCache is { Count: > 0 })
            {
                // With an empty incoming list, All returns true, so the cache is left untouched.
                if (!nodeRouteUrls.All(s => allNodeIPLimitCache.Any(c => c.RouteUrl == s.RouteUrl && c.NodeId == s.NodeId && c.SiteId == siteId)))
                {
                    var nodeIds = nodeRouteUrls.Select(x => x.NodeId).ToList();
                    // Drops every cached entry for the incoming node ids, in any site, so each
                    // updated node keeps only its new URLs.
                    allNodeIPLimitCache = allNodeIPLimitCache.Where(x => !nodeIds.Contains(x.NodeId)).ToList();
                    allNodeIPLimitCache.AddRange(nodeRouteUrls);
                    allNodeIPLimitCache = allNodeIPLimitCache.Distinct().ToList();
                    allNodeIPLimitCache = allNodeIPLimitCache.OrderByDescending(x => x.Depth).OrderByDescending(x => x.RouteUrl.Length).ToList();
                    nodeIPLimitCacheHelper.SetCaches(allNodeIPLimitCache);
                }
            }
            else
            {
                // GetCaches may return null or an empty list; both paths seed the cache straight
                // from the incoming URLs without filtering.
                allNodeIPLimitCache = allNodeIPLimitCache == null ? new List<NodeIPLimitCacheModel>() : allNodeIPLimitCache;
                allNodeIPLimitCache.AddRange(nodeRouteUrls);
                allNodeIPLimitCache = allNodeIPLimitCache.OrderByDescending(x => x.Depth).OrderByDescending(x => x.RouteUrl.Length).ToList();
                nodeIPLimitCacheHelper.SetCaches(allNodeIPLimitCache);
            }

            #endregion

            #region 内容地址缓存

            var contentIPLimitCacheHelper = contentIPLimitCacheModelHelper;

            var allContentIPLimitCache = contentIPLimitCacheHelper.GetCaches();

            if (allContentIPLimitCache is { Count: > 0 })
            {
                // A content matches only on the same URL, content id, mold type and site.
                if (!allContentRouteUrls.All(s => allContentIPLimitCache.Any(c => c.RouteUrl == s.RouteUrl && c.ContentId == s.ContentId && c.MoldType == s.MoldType && c.SiteId == siteId)))
                {
                    // Unlike the node cache, this drops every cached content entry for the whole
                    // site, not only the incoming contents. Site contents missing from the new
                    // list therefore disappear from the cache.
                    allContentIPLimitCache = allContentIPLimitCache.Where(x => x.SiteId != siteId).ToList();
                    allContentIPLimitCache.AddRange(allContentRouteUrls);
                    allContentIPLimitCache = allContentIPLimitCache.Distinct().ToList();
                    // Re-sorted by URL length descending so longer, more specific URLs come first,
                    // matching the order of the incoming list.
                    allContentIPLimitCache = allContentIPLimitCache.OrderByDescending(x => x.RouteUrl.Length).ToList();
                    contentIPLimitCacheHelper.SetCaches(allContentIPLimitCache);
                }
            }
            else
            {
                allContentIPLimitCache = allContentIPLimitCache == null ? new List<ContentIPLimitCacheModel>() : allContentIPLimitCache;
                allContentIPLimitCache.AddRange(allContentRouteUrls);
                allContentIPLimitCache = allContentIPLimitCache.OrderByDescending(x => x.RouteUrl.Length).ToList();
                contentIPLimitCacheHelper.SetCaches(allContentIPLimitCache);
            }

            #endregion
        }

    }
}
