/*
 * Handles node view cache messages by clearing cached pages through IUrlCacheKeyProvider. A
 * message comes in one of three shapes: "Url$<url>$<siteId>"; "<nodePath>_<siteId>", where the
 * path "All" means every route URL of the site; or a bare node id, which starts node cache
 * deletion in the background. NodeLogic and NodeLogicHelper are not injected but resolved from a
 * new service scope each time they are used.
 */
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Provider;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Linq;
using System.Threading.Tasks;
using DradeZo.Foundation.Abstractions;

namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// 节点变化处理
    /// </summary>
    public class NodeViewCacheMessageProcessProvider : IInjectedService, IMessageProcessProvider
    {
        private readonly IServiceScopeFactory serviceScopeFactory;
        private readonly IUrlCacheKeyProvider urlCacheKeyProvider;

        public NodeViewCacheMessageProcessProvider(IServiceScopeFactory serviceScopeFactory,
            IUrlCacheKeyProvider urlCacheKeyProvider)
        {
            this.serviceScopeFactory = serviceScopeFactory;
            this.urlCacheKeyProvider = urlCacheKeyProvider;
        }

        public string MessageProcessProviderName => "NodeViewCache";

        public void MessageProcess(string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                if (message.StartsWith("Url$"))
                {
                    // For example, "Url$/news$3" splits into ["Url", "/news", "3"], giving url
                    // "/news" and site 3.
                    var urlSplit = message.Split('$'); //Url$Url$SiteId
                    var url = urlSplit[1];
                    var siteId = int.Parse(urlSplit[2]);
                    urlCacheKeyProvider.ClearFileCache(url, siteId);
                }
                else
                {
                    // For example, "news_3" gives node path "news" and site 3. Only the first two
                    // parts are read.
                    var split = message.Split('_');
                    if (split.Length > 1)
                    {
                        var nodePath = split[0];
                        var siteId = int.Parse(split[1]);
                        if (nodePath == "All")
                        {
                            using var scope = serviceScopeFactory.CreateScope();
                            // Collects the route URL of every node in the site that has one and
                            // clears them all in a single call. The scope is disposed when this
                            // block ends.
                            var urlList = scope.ServiceProvider.GetService<NodeLogic>().GetMany(c => c.SiteId == siteId && c.NodeRouteUrl != null).Select(c => c.NodeRouteUrl).ToList();
                            urlCacheKeyProvider.ClearFileCache(urlList, siteId);
                        }
                        else
                        {
                            urlCacheKeyProvider.ClearFileCache(nodePath, siteId);
                        }
                    }
                    else
                    {
                        // A message with neither the Url$ prefix nor an underscore is read as a
                        // node id. A non-numeric message of this shape is ignored.
                        var nodeId = 0;
                        if (int.TryParse(message, out nodeId))
                        {
                            // The deletion runs on a thread-pool task with its own scope, so
                            // MessageProcess returns without waiting for it, and the task's
                            // outcome is not observed.
                            Task.Run(() =>
                            {
                                using (var taskScope = serviceScopeFactory.CreateScope())
                                {
                                    taskScope.ServiceProvider.GetService<NodeLogicHelper>().DeleteNodeCacheHandle(nodeId, false);
                                }
                            });
                        }
                    }

                }
            }
        }
    }
}
