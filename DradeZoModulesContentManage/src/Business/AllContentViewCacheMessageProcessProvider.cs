/*
 * Processes "AllContentViewCache" messages, for example from a RabbitMQ consumer, by clearing the
 * file cache for every content page of one site. A message names a content model type and a site
 * id. The matching logic service is resolved from a new DI scope, and the route URL of each row of
 * that type in the site is loaded. Each non-empty URL is then passed to the URL cache key
 * provider.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Business
{
    public class AllContentViewCacheMessageProcessProvider : IInjectedService, IMessageProcessProvider
    {
        private readonly IUrlCacheKeyProvider urlCacheKeyProvider;
        private readonly IServiceScopeFactory serviceScopeFactory;

        public AllContentViewCacheMessageProcessProvider(IServiceScopeFactory serviceScopeFactory, IUrlCacheKeyProvider urlCacheKeyProvider)
        {
            this.serviceScopeFactory = serviceScopeFactory;
            this.urlCacheKeyProvider = urlCacheKeyProvider;
        }

        public string MessageProcessProviderName => "AllContentViewCache";

        public void MessageProcess(string message)
        {
            if (string.IsNullOrEmpty(message))
              return;


            // The expected format is "<type>_<siteId>", for example "<full type name of
            // Article>_3", which gives type as the full Article type name and siteId as 3. A
            // message with no underscore, or a site part that is not an integer, throws here.
            var array = message.Split('_');
            var type = array[0];
            var siteId = int.Parse(array[1]);


            // The logic services and their repositories are resolved from this scope, which is
            // disposed when MessageProcess returns, because the provider does not hold them
            // itself.
            using var scope = serviceScopeFactory.CreateScope();
            var serviceProvider = scope.ServiceProvider;

            // The type is compared with the full type name that ToString gives. A message whose
            // type matches none of the six branches does nothing.
            if (type == typeof(Article).ToString())
            {
                var logic = serviceProvider.GetService<ArticleLogic>();
                // The query selects only ContentRouteUrl, so full entities are not loaded. It is
                // materialised before the cache is cleared.
                var urlList = logic.Repository.DbSet.Where(x => x.BelongSiteId == siteId).Select(x => x.ContentRouteUrl).ToList();
                ClearFileCache(urlList, siteId);
            }
            else if (type == typeof(Photo).ToString())
            {
                var logic = serviceProvider.GetService<PhotoLogic>();
                var urlList = logic.Repository.DbSet.Where(x => x.BelongSiteId == siteId).Select(x => x.ContentRouteUrl).ToList();
                ClearFileCache(urlList, siteId);
            }
            else if (type == typeof(Video).ToString())
            {
                var logic = serviceProvider.GetService<VideoLogic>();
                var urlList = logic.Repository.DbSet.Where(x => x.BelongSiteId == siteId).Select(x => x.ContentRouteUrl).ToList();
                ClearFileCache(urlList, siteId);
            }
            else if (type == typeof(Content).ToString())
            {
                var logic = serviceProvider.GetService<ContentLogic>();
                var urlList = logic.Repository.DbSet.Where(x => x.BelongSiteId == siteId).Select(x => x.ContentRouteUrl).ToList();
                ClearFileCache(urlList, siteId);
            }
            else if (type == typeof(PublicInformation).ToString())
            {
                var logic = serviceProvider.GetService<PublicInformationLogic>();
                var urlList = logic.Repository.DbSet.Where(x => x.BelongSiteId == siteId).Select(x => x.ContentRouteUrl).ToList();
                ClearFileCache(urlList, siteId);
            }
            else if (type == typeof(Archive).ToString())
            {
                var logic = serviceProvider.GetService<ArchiveLogic>();
                var urlList = logic.Repository.DbSet.Where(x => x.BelongSiteId == siteId).Select(x => x.ContentRouteUrl).ToList();
                ClearFileCache(urlList, siteId);
            }


        }

        /// <summary>
        /// Null or empty URLs are skipped, so rows that have no route URL cause no clear call.
        /// </summary>
        private void ClearFileCache(List<string> urlList, int siteId)
        {

            foreach (var url in urlList)
            {
                if (!string.IsNullOrEmpty(url))
                {
                    urlCacheKeyProvider.ClearFileCache(url, siteId);
                }
            }

        }


    }
}
