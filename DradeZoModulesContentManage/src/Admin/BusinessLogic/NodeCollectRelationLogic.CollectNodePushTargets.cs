/*
 * Assembles, for one collect node, the list of push targets recorded in its collect relations, and
 * separately finds the other sites that can receive content of a given mold. Relations with
 * interface id 0 are resolved against live node and site records. Other relations are resolved
 * from values stored on the relation plus the matching data exchange interface name. When a
 * service provider is passed, each logic object is resolved from it instead of using this
 * instance's fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    ///     节点采集关系BLL类
    /// </summary>
    public partial class NodeCollectRelationLogic : CachedBaseLogic<NodeCollectRelation, GenericCachedRepository<NodeCollectRelation, ContentManageDbContext>>
    {
        /// <summary>
        ///     获取已采集节点的目标站和目标栏目
        /// </summary>
        private PushTargetInfoModel GetPushTargetInfoForCollectNode(int collectNodeId, IServiceProvider serviceProvider = null)
        {
            // A non-positive id or an id with no relations returns this model without TargetIntos
            // being assigned here.
            var vm = new PushTargetInfoModel();
            if (collectNodeId <= 0)
                return vm;

            List<NodeCollectRelation> nodeCollectRelations;
            if (serviceProvider != null)
            {
                // The provider is asked for this object's runtime type, so the relations are read
                // through whatever instance it returns rather than through this one.
                var nodeCollectRelationLogic = serviceProvider.GetService(GetType()) as NodeCollectRelationLogic;
                nodeCollectRelations =
                    nodeCollectRelationLogic.GetMany(r => r.CollectNodeId == collectNodeId)?.ToList();
            }
            else
                nodeCollectRelations = GetMany(r => r.CollectNodeId == collectNodeId)?.ToList();

            if (nodeCollectRelations == null || !nodeCollectRelations.Any())
                return vm;

            vm.TargetIntos = new List<PushTargetInfoModel.PushTargetInfoItemModel>();
            // Only interface id 0 relations feed this lookup; their node ids are matched against
            // unarchived nodes joined with their owning sites.
            var collectedByNodeIds = nodeCollectRelations.Where(r => r.DataExchangeInterfaceId == 0).Select(r => r.NodeId).ToList();
            var gatherTargetNodes = nodeLogic.GetAll().Join(siteLogic.GetAll(), n => n.SiteId, s => s.SiteId,
                    (n, s) => new { n, s })
                .Where(h => h.n.Archived==false&&collectedByNodeIds.Contains(h.n.NodeId))
                .Select(m => new { m.n.NodeId, m.n.NodeName, m.s.SiteId, m.s.SiteName });//全局采集的目标站点和目标节点信息

            var interfaceIds = nodeCollectRelations.Where(r => r.DataExchangeInterfaceId > 0).Select(r => r.DataExchangeInterfaceId).ToList();
            var dataExchangeInterfaceLogic = serviceProvider != null ? serviceProvider.GetService(DataExchangeInterfaceLogic.GetType()) as DataExchangeInterfaceLogic : this.DataExchangeInterfaceLogic;
            // AsEnumerable moves the tuple projection into memory after the interface filter has
            // run.
            var interfaces = dataExchangeInterfaceLogic.GetMany(i => interfaceIds.Contains(i.DataExchangeInterfaceId)).AsEnumerable().Select(i => (DataExchangeInterfaceId: i.DataExchangeInterfaceId, DataExchangeInterfaceName: i.DataExchangeInterfaceName)).ToList();//接口

            foreach (var r in nodeCollectRelations)
            {
                int siteId = 0;
                var siteName = string.Empty;
                int nodeId = 0;
                var nodeName = string.Empty;
                var nodeDirectory = string.Empty;
                bool isAutoPush = false;
                if (r.DataExchangeInterfaceId == 0)
                {
                    // Relations whose node is archived or absent from the join yield no target.
                    var targetNode = gatherTargetNodes.FirstOrDefault(n => n.NodeId == r.NodeId);
                    if (targetNode == null) continue;
                    var node = serviceProvider != null
                        ? serviceProvider.GetService(nodeLogic.GetType()) as NodeLogic
                        : nodeLogic;
                    // Parent node names are concatenated in the order GetParentNodes returns them.
                    var parentNodeNames = node.GetParentNodes(targetNode.NodeId).Select(n => n.NodeName).ToList();
                    siteId = targetNode.SiteId;
                    siteName = targetNode.SiteName;
                    nodeId = targetNode.NodeId;
                    nodeName = targetNode.NodeName;
                    var parentNodeNameList = new List<string>();
                    parentNodeNameList.Add(siteName);
                    // Blank parent names are dropped, so site "A", parents "B" and " ", and node
                    // "C" give "A >> B >> C".
                    if (parentNodeNames.Any(n=>!string.IsNullOrWhiteSpace(n)))
                    {
                        parentNodeNameList.AddRange(parentNodeNames.Where(n => !string.IsNullOrWhiteSpace(n)));
                    }
                    parentNodeNameList.Add(nodeName);
                    nodeDirectory = string.Join(" >> ", parentNodeNameList);
                    isAutoPush = r.IsAutoPush;
                }
                else
                {
                    // FirstOrDefault on a value tuple yields (0, null) when no interface matches,
                    // which the check below treats as missing and skips.
                    var dataExchangeInterface = interfaces.FirstOrDefault(i => i.DataExchangeInterfaceId == r.DataExchangeInterfaceId);
                    if (dataExchangeInterface.DataExchangeInterfaceId <= 0 ||
                        string.IsNullOrEmpty(dataExchangeInterface.DataExchangeInterfaceName)) continue;
                    // Interface targets use the site and node id, name and path stored on the
                    // relation itself, not live node records.
                    siteId = r.SiteInterfaceTargetSiteId;
                    siteName = r.SiteInterfaceTargetSiteName;
                    nodeId = r.SiteInterfaceTargetNodeId;
                    nodeName = r.SiteInterfaceTargetNodeName;
                    // Interface "I", site "S" and path "P" give "I >> S >> P".
                    nodeDirectory =string.Join(" >> ", dataExchangeInterface.DataExchangeInterfaceName, siteName, r.SiteInterfaceTargetNodePath);
                    isAutoPush = r.IsAutoPush;
                }
                vm.TargetIntos.Add(new PushTargetInfoModel.PushTargetInfoItemModel
                {

                    DataExchangeInterfaceId = r.DataExchangeInterfaceId,
                    SiteId = siteId,
                    SiteName = siteName,
                    NodeId = nodeId,
                    NodeName = nodeName,
                    NodeDirectory = nodeDirectory,
                    IsAutoPush = isAutoPush
                });
            }
            return vm;
        }

        /// <summary>
        /// Returns the ids of enabled sites other than the current site that have at least one
        /// open, unarchived node of the given mold; with isGetCollectNodes, site id 1 is also
        /// excluded.
        /// </summary>
        private IEnumerable<int> GetAllReceiveSiteIds(int moldId, bool isGetCollectNodes)
        {
            var sites = siteLogic.GetMany(s => s.Enable && s.SiteId != SiteContext.Current.SiteId).ToList();
            // Iterating a ToArray copy allows removal from the list; removing from the list being
            // enumerated would throw InvalidOperationException.
            foreach (var site in sites.ToArray())
            {
                if (isGetCollectNodes)
                {
                    if (site.SiteId == 1)
                    {
                        // The node count below still runs for this site, and a second Remove on it
                        // simply returns false.
                        sites.Remove(site);
                    }
                }
                // A node counts only if its MoldId is set and equal to moldId, its status is Open
                // and it is not archived.
                bool hasNodes = nodeLogic.Count(x => x.SiteId == site.SiteId && x.MoldId.HasValue && x.MoldId == moldId
                                                     && x.Archived == false && x.NodeStatus == NodeStatus.Open) > 0;
                if (!hasNodes)
                {
                    sites.Remove(site);
                }
            }
            return sites.Select(s => s.SiteId);
        }
    }
}
