/*
 * Builds the two-part tree of push targets that a grid filter offers for content pushed out of the
 * current site, reading the entity set of T through Exists and GetMany. The first part covers
 * pushes into local sites and columns, resolved through SiteLogic; the second covers pushes
 * through data exchange interfaces, resolved through dataExchangeInterfaceLogic. Both parts use
 * the same SourceType 1 or 2 and SourceId above zero test, and each part runs its predicate up to
 * three times, reading SiteContext.Current.SiteId each time. Item values encode the id and its
 * level as "id|level", with "_" joining the parent segments, so levels 0 to 4 tell a consumer
 * which kind of node was picked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Foundation.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.WebGrid;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
      public partial class BaseContentPushLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class,IContent,new()
    {
        /// <summary>
        /// Returns local-site items first, then interface items; either part adds nothing when its
        /// Exists check finds no matching record, so the result can be an empty list but never
        /// null.
        /// </summary>
        public ICollection<GridTreeFilterItem> GetPushSitesSelectListItems()
        {
            // Shared result list that both parts append to in order.
            var pushSiteList = new List<GridTreeFilterItem>();

            //友链推送信息中的站点以及对应用户栏目推送栏目
            if (Exists(c =>
                 ((int)c.SourceType == 2 || (int)c.SourceType == 1) && c.SourceId > 0 &&
                 //来源站点是本站
                 c.SourceSiteId == SiteContext.Current.SiteId &&
                 //没有推送接口
                 c.SiteInterfaceId == null &&
                 //推送内容站点ID大于0
                 c.BelongSiteId > 0 &&
                 //目标栏目ID大于0
                 c.NodeId > 0))
            {
                // Collects each distinct target site id of local pushes; BelongSiteId.Value is
                // safe here because the predicate already requires BelongSiteId > 0.
                var sites = GetMany(c =>
                    ((int)c.SourceType == 2 || (int)c.SourceType == 1) && c.SourceId > 0 &&
                    //来源站点是本站
                    c.SourceSiteId == SiteContext.Current.SiteId &&
                    //没有推送接口
                    c.SiteInterfaceId == null &&
                    //推送内容站点ID大于0
                    c.BelongSiteId > 0 &&
                    //目标栏目ID大于0
                    c.NodeId > 0).Select(c => c.BelongSiteId.Value).Distinct().ToList();

                //查询出所有的推送站点
                var pushSites =
                    SiteLogic.GetMany(s => sites.Contains(s.SiteId))?.ToList();
                // Materialises the rows before grouping, so grouping on (BelongSiteId, NodeId)
                // runs in memory; each group stands for one target column, however many records
                // were pushed to it.
                var linkedNodeInfo =
                    GetMany(c =>
                        ((int)c.SourceType == 2 || (int)c.SourceType == 1) && c.SourceId > 0 &&
                        //来源站点是本站
                        c.SourceSiteId == SiteContext.Current.SiteId &&
                        //没有推送接口
                        c.SiteInterfaceId == null &&
                        //推送内容站点ID大于0
                        c.BelongSiteId > 0 &&
                        //目标栏目ID大于0
                        c.NodeId > 0).Select(
                        c => new
                        {
                            c.BelongSiteId,
                            c.NodeId,
                            c.SiteInterfaceTargetNodeName
                        }).ToList().GroupBy(c => new
                        {
                            c.BelongSiteId,
                            c.NodeId
                        }).ToList();

                // The site lookup can yield null or an empty list, in which case the first part
                // adds no items even though matching records exist.
                if (pushSites != null && pushSites.Any())
                {
                    foreach (var site in pushSites)
                    {
                        // A local site item carries level 0, so site 7 gives the value "7|0".
                        var siteItem =new GridTreeFilterItem()
                        {
                            Name =  site.SiteName,
                            //父站点节点ID必须为0
                            Value = site.SiteId + "|" + 0
                        };
                        var site1 = site;
                        // Picks this site's column groups; the node name comes from the first
                        // record in the group, so if records for one column disagree on
                        // SiteInterfaceTargetNodeName, the first one wins, and a null name gives a
                        // null Name.
                        var nodeInfo =
                            linkedNodeInfo.Where(n => n.Key.BelongSiteId == site1.SiteId).Select(
                                s =>
                                    new
                                    {
                                        s.Key.NodeId,
                                        NodeName = s.FirstOrDefault().SiteInterfaceTargetNodeName
                                    }).ToList();
                        // Children stays unset when the site has no columns, but the site item
                        // itself is still added below.
                        if (nodeInfo.Any())
                        {
                            var children = new List<GridTreeFilterItem>();
                            foreach (var info in nodeInfo)
                            {
                                var item = new GridTreeFilterItem()
                                {
                                    Name =  info.NodeName,
                                    Value = info.NodeId + "|" + 1
                                };
                                children.Add(item);
                            }

                            // Column items carry level 1, so column 12 gives "12|1"; they do not
                            // include the site id, only their parent position in the tree.
                            siteItem.Children = children;
                        }

                        // Items follow the order SiteLogic returns the sites, not the order of the
                        // push records.
                        pushSiteList.Add(siteItem);
                    }
                }
            }

            //友链推送信息中的站点以及对应远程栏目推送栏目
            if (Exists(c =>
                    ((int)c.SourceType == 2 || (int)c.SourceType == 1) && c.SourceId > 0 &&
                    //外链的关联站点是本站
                    c.ExternalSourceSiteId == SiteContext.Current.SiteId &&
                    //推送的站点ID大于0
                    c.SiteInterfaceId > 0 && c.NodeId == null))
            {
                // Interface-based pushes are those whose ExternalSourceSiteId is this site and
                // which have an interface id but no local NodeId; the distinct interface ids
                // select which interfaces appear.
                var siteInterfaceIds = GetMany(c =>
                    ((int)c.SourceType == 2 || (int)c.SourceType == 1) && c.SourceId > 0 &&
                    //外链的关联站点是本站
                    c.ExternalSourceSiteId == SiteContext.Current.SiteId &&
                    //推送的站点ID大于0
                    c.SiteInterfaceId > 0 && c.NodeId == null)?.Select(c=>c.SiteInterfaceId.Value)?.Distinct()?.ToList();

                //查询出所有外链管理表里的内容
                var siteInterfaceList = dataExchangeInterfaceLogic.GetMany(x=>siteInterfaceIds.Contains(x.DataExchangeInterfaceId))?.ToList();

                
                // One flat row per matching record, kept in memory and grouped twice below to get
                // site names and node names.
                var linkedNodeInfo =
                    GetMany(c =>
                        ((int)c.SourceType == 2 || (int)c.SourceType == 1) && c.SourceId > 0 &&
                        //外链的关联站点是本站
                        c.ExternalSourceSiteId == SiteContext.Current.SiteId &&
                        //推送的站点ID大于0
                        c.SiteInterfaceId > 0 && c.NodeId == null).Select(
                        c => new
                        {
                            c.SiteInterfaceId,
                            c.SiteInterfaceTargetSiteId,
                            c.SiteInterfaceTargetNodeId,
                            c.SiteInterfaceTargetNodeName,
                            c.SiteInterfaceTargetSiteName
                        }).ToList();

                // One entry per (interface, target site) pair, named after the first record in
                // that group.
                var siteInfo = linkedNodeInfo.GroupBy(c => new
                {
                    c.SiteInterfaceId,
                    c.SiteInterfaceTargetSiteId
                }).Select(c => new
                {
                    c.Key.SiteInterfaceId,
                    c.Key.SiteInterfaceTargetSiteId,
                    c.FirstOrDefault().SiteInterfaceTargetSiteName
                }).ToList();

                // One entry per (interface, target site, target node) triple; the key keeps the
                // interface and site so that the same node id under different interfaces or sites
                // stays separate.
                var nodeInfo = linkedNodeInfo.GroupBy(c => new
                {
                    c.SiteInterfaceId,
                    c.SiteInterfaceTargetSiteId,
                    c.SiteInterfaceTargetNodeId
                }).Select(c => new
                {
                    c.Key.SiteInterfaceId,
                    c.Key.SiteInterfaceTargetSiteId,
                    c.Key.SiteInterfaceTargetNodeId,
                    c.FirstOrDefault().SiteInterfaceTargetNodeName
                }).ToList();

                // As in the first part, a null or empty interface lookup leaves the second part
                // empty.
                if (siteInterfaceList != null && siteInterfaceList.Any())
                {
                    foreach (var siteInterface in siteInterfaceList)
                    {
                        // An interface item carries level 2, so interface 5 gives "5|2"; it is
                        // added to the result only when at least one target site matched it.
                        var interfaceItem = new GridTreeFilterItem()
                        {
                            Name = siteInterface.DataExchangeInterfaceName,
                            Value = siteInterface.DataExchangeInterfaceId + "|" + 2
                        };
                        if (siteInfo.Any())
                        {
                            // Collects the target sites recorded for this interface; interfaces
                            // with no such site are skipped entirely.
                            var sites =
                                siteInfo.Where(
                                    n =>
                                        n.SiteInterfaceId == siteInterface.DataExchangeInterfaceId)
                                    .Select(
                                        s =>
                                            new
                                            {
                                                SiteId = s.SiteInterfaceTargetSiteId,
                                                SiteName = s.SiteInterfaceTargetSiteName,
                                                s.SiteInterfaceId
                                            }).ToList();

                            if (sites != null && sites.Any())
                            {
                                var sitesList = new List<GridTreeFilterItem>();
                                // Sites with a blank or null name are dropped here, after the
                                // emptiness check, so an interface whose site names are all blank
                                // is still added with an empty Children list.
                                foreach (
                                    var site in
                                        sites.Where(s => !string.IsNullOrWhiteSpace(s.SiteName)))
                                {
                                    var siteItem =new GridTreeFilterItem();
                                    siteItem.Name = site.SiteName;
                                    //父站点节点ID必须为0
                                    siteItem.Value = site.SiteId + "|" + 2 + "_" + siteInterface.DataExchangeInterfaceId +"|3";
                                    var siteId = site.SiteId;
                                    var childrenList = new List<GridTreeFilterItem>();
                                    // childrenList is assigned even when empty, so interface site
                                    // items always have a non-null Children, unlike local site
                                    // items.
                                    if (nodeInfo != null && nodeInfo.Any())
                                    {
                                        // Matches on both the interface and the target site, so a
                                        // node only appears under the site and interface it was
                                        // pushed through.
                                        var children =
                                            nodeInfo.Where(
                                                n =>
                                                    n.SiteInterfaceId == siteInterface.DataExchangeInterfaceId &&
                                                    n.SiteInterfaceTargetSiteId == siteId)
                                                .Select(
                                                    n =>
                                                        new
                                                        { n.SiteInterfaceTargetNodeId, n.SiteInterfaceTargetNodeName })
                                                .ToList();

                                        if (children != null && children.Any())
                                        {
                                            foreach (var child in children)
                                            {
                                                var childItem =new GridTreeFilterItem();
                                                childItem.Name =  child.SiteInterfaceTargetNodeName;
                                                //节点ID也必须为0 sourcetype2(外链管理) 
                                                childItem.Value = child.SiteInterfaceTargetNodeId + "|" + 2 + "_" +
                                                                siteInterface.DataExchangeInterfaceId + "|3" + "_" + site.SiteId + "|4";
                                                childrenList.Add(childItem);
                                            }
                                        }
                                    }
                                    siteItem.Children = childrenList;
                                    sitesList.Add(siteItem);
                                }
                                // Assigned before adding the interface item, which appears once
                                // per interface returned by the lookup.
                                interfaceItem.Children = sitesList;
                                pushSiteList.Add(interfaceItem);
                            }

                        }
                    }
                }
            }
            // Local-site items come first, followed by interface items, each in the order built
            // above.
            return pushSiteList;
        }
    }
}   
