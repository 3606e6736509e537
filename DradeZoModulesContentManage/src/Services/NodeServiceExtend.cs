/*
 * Builds per-site statistics for nodes that have an update cycle, and lists the newest content
 * under a node. Both methods build an AutoMapper configuration on each call, and their URL
 * mappings use the site with id 1 as the fallback site. The statistics path runs one node query
 * through NodeService to get update counts and last update times, then matches them to mapped
 * nodes by NodeId. The content path collects the node, its children and their children, returns a
 * single page directly, and otherwise merges the newest items from every content set.
 */
using AutoMapper;
using Microsoft.EntityFrameworkCore;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Utilities;

namespace DradeZo.Modules.ContentManage.Services
{
    public class NodeServiceExtend : IInjectedService
    {
        private readonly NodeMoldService nodeMoldService;
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtension;
        private readonly NodeService nodeService;
        private readonly PathHelper pathHelper;

        public NodeServiceExtend(NodeMoldService nodeMoldService, ContentRouteUrlHelperExtend contentRouteUrlHelperExtension,
            NodeService nodeService, PathHelper pathHelper)
        {
            this.nodeMoldService = nodeMoldService;
            this.contentRouteUrlHelperExtension = contentRouteUrlHelperExtension;
            this.nodeService = nodeService;
            this.pathHelper = pathHelper;
        }


        /// <summary>
        /// 根据站点ID批量获取栏目统计数据
        /// </summary>
        /// <param name="siteIds">站点Id集合</param>
        public Dictionary<int, IEnumerable<StatisticsNodeViewModel>> GetNodeStatisticsBySiteIds(IEnumerable<int> siteIds)
        {
            // Fetched once and captured by the Url mapping below as the fallback site; if no site
            // with id 1 exists, the mapping receives null.
            var defaultSite = nodeMoldService.Repository.DbContext.Sites.FirstOrDefault(c => c.SiteId == 1);
            // The configuration is built inside the method because its Url mapping captures
            // defaultSite and this instance's URL helper.
            var mapper = new MapperConfiguration(cfg =>
                {
                    cfg.CreateMap<Node, StatisticsNodeViewModel>()
                        .ForMember(v => v.CycleDays, opt => opt.MapFrom(n => n.NodeUpdateCycle.CycleDays))
                        .ForMember(v => v.Url, opt => opt.MapFrom(n => contentRouteUrlHelperExtension.NodeUrlAbsoluteUrl(n, () => defaultSite, null)));
                })
                .CreateMapper();

            // This query is not run here: the two NodeService calls receive it as is, and it is
            // materialized only at nodes.
            var nodeSet = nodeService.Repository.DbContext.Nodes.Where(n => n.NodeUpdateCycleId != null)
                .Where(n => siteIds.Contains(n.SiteId));
            // Materialized once, so both NodeService calls iterate the same list of content sets.
            var contentSets = nodeService.GetContentDbSet().ToList();
            var relationSet = nodeService.Repository.DbContext.NodeReferenceRelations;
            var nodeUpdateCountDict = nodeService.GetRecentUpdateCount(nodeSet, contentSets, relationSet);
            var nodeLastUpdateTimeDict = nodeService.GetLastUpdateTime(nodeSet, contentSets, relationSet);
            var nodes = nodeSet.ToList();
            // Only sites that have matching nodes get a key, so a requested site id may be missing
            // from the result. Each value is a lazy Select, so mapping runs again every time a
            // value is enumerated.
            var statisticDict = nodes.GroupBy(node => node.SiteId)
                .Select(g =>
                    new KeyValuePair<int, IEnumerable<StatisticsNodeViewModel>>
                    (g.Key,
                    g.Select(n =>
                    {
                        var nodeModel = mapper.Map<StatisticsNodeViewModel>(n);
                        // A node missing from either dictionary keeps whatever count or date the
                        // mapper gave it.
                        if (nodeUpdateCountDict.TryGetValue(nodeModel.NodeId, out var count))
                        {
                            nodeModel.RecentUpdateCount = count;
                        }

                        if (nodeLastUpdateTimeDict.TryGetValue(nodeModel.NodeId, out var updateTime))
                        {
                            nodeModel.LastDate = updateTime;
                        }
                        return nodeModel;
                    })))
                .ToDictionary(kv => kv.Key, kv => kv.Value);

            return statisticDict;
        }

        /// <summary>
        /// 获取栏目下的内容
        /// </summary>
        public IEnumerable<StatisticsContentViewModel> GetContentByNodeId(int nodeId, int count)
        {
            var node = nodeService.Find(nodeId);
            // Wrapped in a Func so the site query only runs if URL building asks for the fallback
            // site.
            var defaultSiteFunc = new Func<Site>(() =>
                nodeMoldService.Repository.DbContext.Sites.FirstOrDefault(c => c.SiteId == 1));

            // For node 5 with child 7, and a descendant 9 whose parent is 7, ids becomes {5, 7,
            // 9}.
            var ids = new List<int> { nodeId };
            //子栏目
            if (node.Children.Any())
            {
                ids.AddRange(node.Children.Select(p => p.NodeId));
                //孙栏目
                var childrenList = node.Descendant.Where(c => ids.Contains(c.ParentId.Value));
                ids.AddRange(childrenList.Select(p => p.NodeId));
            }

            //如果是单网页
            if (node.Content is NodePage)
            {
                // A single-page node returns only its own page, ignoring count and the collected
                // child ids.
                var cacheValue = new[] { new ContentCacheValue(node.Content as NodePage) };
                return nodeService.MapTo<StatisticsContentViewModel>(cacheValue);
            }
            var mapper = new MapperConfiguration(cfg =>
               {
                   // Content stored directly under nodeId uses its own content route made absolute
                   // for the node's site. Content from a descendant gets a path joining this
                   // node's route, "__", and the content's route.
                   cfg.CreateMap<IContent, StatisticsContentViewModel>()
                   .ForMember(v => v.Url, opt => opt.MapFrom(c => (c.NodeId == nodeId) ? SiteHelper.GetAbsoluteUrl(node.Site, defaultSiteFunc, contentRouteUrlHelperExtension.ContentUrl(c, null), false, null, null) : pathHelper.GetContentUrl(node.NodeRouteUrl + "__" + c.ContentRouteUrl, null, true, node.Site)));
               }).CreateMapper();

            // Each content set gives its own newest count items, then all are merged, sorted
            // again and cut back to the newest count items overall.
            var contents = nodeService.GetContentDbSet().SelectMany(contentSet => contentSet
                    .Where(c => c.NodeId != null && ids.Contains(c.NodeId.Value))
                    .OrderByDescending(c => c.PublishTime).Take(count), (contentSet, content) => content)
                .OrderByDescending(c => c.PublishTime).Take(count);

            // With count 2 and two sets whose newest items have times {9, 4} and {7, 6}, the
            // candidates are 9, 4, 7 and 6, and the result holds 9 and 7.
            return nodeService.MapTo<StatisticsContentViewModel>(contents, mapper);
        }
    }
}
