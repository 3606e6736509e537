/*
 * Connects the module's cache-expiry calls to ASP.NET Core output caching through tags. The nested
 * Policy tags each cacheable response with strings built from the request path and from the site,
 * node, content and page level that a front controller put into HttpContext.Items. The provider
 * methods evict using the same tag formats, so the two must stay in step or evictions will miss.
 * Each eviction blocks on the store's asynchronous call.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.OutputCaching;

namespace DradeZo.Host.Providers
{
    /// <summary>
    /// 前台页面的缓存（ASP.NET Core 输出缓存）：前台控制器在 HttpContext.Items 中标明站点、节点、内容和页面级别
    /// （"OutputCache::*"）的页面才缓存，按这些标记过期（IDataBaseOutputCacheProvider）或按地址过期（IUrlCacheKeyProvider）
    /// </summary>
    public class FrontPageCache : IDataBaseOutputCacheProvider, IUrlCacheKeyProvider
    {
        /// <summary>
        /// Added to every stored page, so evicting this tag clears all front pages at once.
        /// </summary>
        private const string AllTag = "front";
        private readonly IOutputCacheStore store;

        public FrontPageCache(IOutputCacheStore store)
        {
            this.store = store;
        }

        private void Evict(string tag)
        {
            // Waits synchronously for the eviction to finish, because these methods return void.
            store.EvictByTagAsync(tag, CancellationToken.None).AsTask().GetAwaiter().GetResult();
        }

        private static int CurrentSite(int siteId)
        {
            // A siteId of 0 means the site of the current request, taken from SiteContext.
            return siteId == 0 ? SiteContext.Current.SiteId : siteId;
        }

        /// <summary>
        /// 地址的标记：请求的路径以“/”开头，模块存的节点和内容地址（NodeRouteUrl、ContentRouteUrl）没有
        /// </summary>
        private static string UrlTag(int siteId, string path)
        {
            // Example: site 3 with either /News/Index.html or news/index.html gives
            // url:3:/news/index.html, which matches the tag stored for that request path.
            return "url:" + siteId + ":/" + path.TrimStart('/').ToLowerInvariant();
        }

        public void AllCacheExpiration() => Evict(AllTag);

        public void CacheExpirationBySiteId(int siteId) => Evict("site:" + siteId);

        public void CacheExpirationByNodeId(int nodeId) => Evict("node:" + nodeId);

        public void CacheExpirationByNodeIdAndContentId(int nodeId, int contentId) => Evict("content:" + nodeId + ":" + contentId);

        public void CacheExpirationBySiteIdAndNodeIdAndContentId(int siteId, int nodeId, int contentId) => Evict("content:" + nodeId + ":" + contentId);

        /// <summary>
        /// The page level is formatted with ToString, the same text the policy produces when it
        /// concatenates the Items value, provided the controller stored a PageLevel there.
        /// </summary>
        public void CacheExpirationByPageLevelAndSiteId(PageLevel pageLevel, int siteId) => Evict("level:" + pageLevel + ":site:" + siteId);

        public void CacheExpirationByPageLevelAndNodeId(PageLevel pageLevel, int nodeId) => Evict("level:" + pageLevel + ":node:" + nodeId);

        public void ClearFileCache(string url, int siteId = 0)
        {
            if (!string.IsNullOrEmpty(url))
            {
                // An absolute URL contributes only its path, and a relative one has its query
                // string cut off, so /a/b.html?x=1 gives /a/b.html.
                var path = Uri.TryCreate(url, UriKind.Absolute, out var uri) ? uri.AbsolutePath : url.Split('?')[0];
                Evict(UrlTag(CurrentSite(siteId), path));
            }
        }

        public void ClearFileCache(List<string> urls, int siteId = 0)
        {
            // A null list does nothing; each URL is handled as in the single-URL overload.
            urls?.ForEach(url => ClearFileCache(url, siteId));
        }

        /// <summary>
        /// Renaming a site's folder expires every page of that site, and renaming all folders
        /// expires every front page.
        /// </summary>
        public void RenameSiteFolder(int siteId) => CacheExpirationBySiteId(siteId);

        public void RenameAllSiteFolder() => AllCacheExpiration();

        /// <summary>
        /// 缓存策略：未登录者的 GET 请求查缓存；有前台标记的成功响应按标记存入
        /// </summary>
        public class Policy : IOutputCachePolicy
        {
            /// <summary>
            /// Only GET requests from users who are not signed in are looked up or stored; all
            /// other requests bypass the cache. Locking lets one request fill an entry while
            /// concurrent requests for the same key wait. Entries expire after ten minutes unless a
            /// tag eviction removes them first.
            /// </summary>
            public ValueTask CacheRequestAsync(OutputCacheContext context, CancellationToken cancellation)
            {
                var http = context.HttpContext;
                var cacheable = HttpMethods.IsGet(http.Request.Method) && http.User?.Identity?.IsAuthenticated != true;
                context.EnableOutputCaching = cacheable;
                context.AllowCacheLookup = cacheable;
                context.AllowCacheStorage = cacheable;
                context.AllowLocking = true;
                context.ResponseExpirationTimeSpan = TimeSpan.FromMinutes(10);
                return ValueTask.CompletedTask;
            }

            public ValueTask ServeFromCacheAsync(OutputCacheContext context, CancellationToken cancellation)
            {
                return ValueTask.CompletedTask;
            }

            public ValueTask ServeResponseAsync(OutputCacheContext context, CancellationToken cancellation)
            {
                var items = context.HttpContext.Items;
                // A response is stored only when its status is 200 and Items holds an int site Id,
                // so pages that never set OutputCache::SiteId are not cached, even for anonymous
                // GET requests.
                if (context.HttpContext.Response.StatusCode != StatusCodes.Status200OK || !(items["OutputCache::SiteId"] is int siteId))
                {
                    context.AllowCacheStorage = false;
                    return ValueTask.CompletedTask;
                }
                context.Tags.Add(AllTag);
                context.Tags.Add("site:" + siteId);
                // A null path value is tagged as the root path.
                context.Tags.Add(UrlTag(siteId, context.HttpContext.Request.Path.Value ?? "/"));
                var level = items["OutputCache::PageLevel"];
                if (level != null)
                {
                    context.Tags.Add("level:" + level + ":site:" + siteId);
                }
                // Node and content tags need an int NodeId, so a ContentId without a NodeId adds
                // no content tag. Example: site 2, node 5, content 9 and level L give front,
                // site:2, the URL tag, level:L:site:2, node:5, level:L:node:5 and content:5:9.
                if (items["OutputCache::NodeId"] is int nodeId)
                {
                    context.Tags.Add("node:" + nodeId);
                    if (level != null)
                    {
                        context.Tags.Add("level:" + level + ":node:" + nodeId);
                    }
                    if (items["OutputCache::ContentId"] is int contentId)
                    {
                        context.Tags.Add("content:" + nodeId + ":" + contentId);
                    }
                }
                return ValueTask.CompletedTask;
            }
        }
    }
}
