/*
 * Builds per-node permission reports for the admin UI, answers two yes/no questions about a node's
 * relations, and copies a node subtree within a site. The two purview methods load every purview
 * flag and node-permission set once, then combine them per node through
 * NodeInformationPermission.AuthorizeByNodeId and serialize the results to JSON. CopySubTree works
 * on nested-set Left/Right numbers scoped by SiteId. It widens the target range when a parent
 * exists, clones each subtree node with a unique identifier and the Left/Right it will occupy, and
 * persists everything with a single Save.
 */
using Microsoft.Extensions.DependencyInjection;
using MediatR;
using Newtonsoft.Json;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class NodeLogic : CachedTreeSubordinateLogic<Node, NodeRepository>
    {
        public string GetChildNodePurviewList(int? nodeId)
        {
            // Site-wide candidate nodes are filtered by these ids only when no nodeId is given; a
            // given nodeId takes its children from GetChildNodeList without this filter.
            var permissionNodeIds = GetNodeIds();
            var nodes = nodeId.HasValue ? GetChildNodeList(nodeId.Value) : GetMany(c => c.SiteId == SiteContext.Current.SiteId && permissionNodeIds.Contains(c.NodeId));
            var logic = auditProcessStepLogic;
            var viewModels = new List<NodePurviewViewModel>();
            // Each purview is looked up once before the loop so the per-node work is only
            // AuthorizeByNodeId against these cached flags and sets.
            var audit = nodeInformationPermission.SpecialAuthorizeByPurview("Audit");
            var delete = nodeInformationPermission.SpecialAuthorizeByPurview("Delete");
            var details = nodeInformationPermission.SpecialAuthorizeByPurview("Details");
            var recycle = nodeInformationPermission.SpecialAuthorizeByPurview("Recycle");
            var edit = nodeInformationPermission.SpecialAuthorizeByPurview("Edit");
            var tag = nodeInformationPermission.SpecialAuthorizeByPurview("Tag");
            var history = nodeInformationPermission.SpecialAuthorizeByPurview("History");
            var auditNodes = nodeInformationPermission.GetNodePermissionSetRelationByPurview("Audit");
            var deleteNodes = nodeInformationPermission.GetNodePermissionSetRelationByPurview("Delete");
            var detailsNodes = nodeInformationPermission.GetNodePermissionSetRelationByPurview("Details");
            var recycleNodes = nodeInformationPermission.GetNodePermissionSetRelationByPurview("Recycle");
            var editNodes = nodeInformationPermission.GetNodePermissionSetRelationByPurview("Edit");
            var tagNodes = nodeInformationPermission.GetNodePermissionSetRelationByPurview("Tag");
            var historyNodes = nodeInformationPermission.GetNodePermissionSetRelationByPurview("History");
            // Evaluated once for the requested parent; when nodeId is given every child reports
            // this same value as AuditProcess.
            bool authorizeByNodeId = AuthorizeByNodeId(nodeId);
            foreach (Node node in nodes)
            {
                var nodePurview = new NodePurviewViewModel
                {
                    NodeId = node.NodeId,
                    Audit = NodeInformationPermission.AuthorizeByNodeId(node.NodeId, audit, auditNodes),
                    Delete = NodeInformationPermission.AuthorizeByNodeId(node.NodeId, delete, deleteNodes),
                    Details = NodeInformationPermission.AuthorizeByNodeId(node.NodeId, details, detailsNodes),
                    Recycle = NodeInformationPermission.AuthorizeByNodeId(node.NodeId, recycle, recycleNodes),
                    Edit = NodeInformationPermission.AuthorizeByNodeId(node.NodeId, edit, editNodes),
                    SetTag = NodeInformationPermission.AuthorizeByNodeId(node.NodeId, tag, tagNodes),
                    History = NodeInformationPermission.AuthorizeByNodeId(node.NodeId, history, historyNodes),
                    AuditProcess = (nodeId.HasValue ? authorizeByNodeId : node.AuditProcess?.AuditProcessLevel > 0),
                    IsStepAudit = node.AuditProcess == null || node.AuditProcess.IsStepAudit,
                    Level = node.AuditProcess?.AuditProcessLevel,
                    AuditProcessSteps = logic.GetAuditProcessStepStatus(node.NodeId)
                };

                viewModels.Add(nodePurview);
            }
            // The caller receives a JSON array with one entry per node; no nodes yields "[]".
            string json = JsonConvert.SerializeObject(viewModels); ;
            return json;
        }

        public string GetNodesPurviewList(List<int> nodeIds)
        {
            var permissionNodeIds = GetNodeIds();
            // Only ids present in both the requested list and the permitted ids are returned;
            // duplicates in nodeIds do not duplicate nodes.
            var nodes = GetMany(c => nodeIds.Contains(c.NodeId) && permissionNodeIds.Contains(c.NodeId));
            var logic = auditProcessStepLogic;
            var viewModels = new List<NodePurviewViewModel>();
            var audit = nodeInformationPermission.SpecialAuthorizeByPurview("Audit");
            var delete = nodeInformationPermission.SpecialAuthorizeByPurview("Delete");
            var details = nodeInformationPermission.SpecialAuthorizeByPurview("Details");
            var recycle = nodeInformationPermission.SpecialAuthorizeByPurview("Recycle");
            var edit = nodeInformationPermission.SpecialAuthorizeByPurview("Edit");
            var tag = nodeInformationPermission.SpecialAuthorizeByPurview("Tag");
            var history = nodeInformationPermission.SpecialAuthorizeByPurview("History");
            var auditNodes = nodeInformationPermission.GetNodePermissionSetRelationByPurview("Audit");
            var deleteNodes = nodeInformationPermission.GetNodePermissionSetRelationByPurview("Delete");
            var detailsNodes = nodeInformationPermission.GetNodePermissionSetRelationByPurview("Details");
            var recycleNodes = nodeInformationPermission.GetNodePermissionSetRelationByPurview("Recycle");
            var editNodes = nodeInformationPermission.GetNodePermissionSetRelationByPurview("Edit");
            var tagNodes = nodeInformationPermission.GetNodePermissionSetRelationByPurview("Tag");
            var historyNodes = nodeInformationPermission.GetNodePermissionSetRelationByPurview("History");
            foreach (Node node in nodes)
            {
                // The audit process is fetched by id once per node rather than read from the
                // node's navigation property.
                var entity = node.AuditProcessId.HasValue ? auditProcessLogic.GetEntity(x => x.AuditProcessId == node.AuditProcessId) : null;
                var nodePurview = new NodePurviewViewModel
                {
                    NodeId = node.NodeId,
                    Audit = NodeInformationPermission.AuthorizeByNodeId(node.NodeId, audit, auditNodes),
                    Delete = NodeInformationPermission.AuthorizeByNodeId(node.NodeId, delete, deleteNodes),
                    Details = NodeInformationPermission.AuthorizeByNodeId(node.NodeId, details, detailsNodes),
                    Recycle = NodeInformationPermission.AuthorizeByNodeId(node.NodeId, recycle, recycleNodes),
                    Edit = NodeInformationPermission.AuthorizeByNodeId(node.NodeId, edit, editNodes),
                    SetTag = NodeInformationPermission.AuthorizeByNodeId(node.NodeId, tag, tagNodes),
                    History = NodeInformationPermission.AuthorizeByNodeId(node.NodeId, history, historyNodes),
                    AuditProcess = entity?.AuditProcessLevel > 0,
                    IsStepAudit = entity?.IsStepAudit ?? false,
                    Level = entity?.AuditProcessLevel,
                    AuditProcessSteps = logic.GetAuditProcessStepStatus(node.NodeId)
                };

                viewModels.Add(nodePurview);
            }
            return JsonConvert.SerializeObject(viewModels); ;
        }


        public bool IsDataCenter(int nodeId)
        {
            // True when at least one category relation ties the node to a category whose
            // ModuleName is "ContentManage".
            var select =
                categoryRelationLogic.GetMany(
                    x => x.NodeId == nodeId && x.Category.ModuleName == "ContentManage").Any();
            return select;
        }


        public bool HasReference(int nodeId)
        {
            // Checks both sides, so a node that references others and a node that is referenced
            // both count.
            return nodeReferenceRelationLogic.Exists(c => c.NodeId == nodeId || c.ReferenceNodeId == nodeId);
        }


        public override void CopySubTree(int nodeId)
        {
            // A null parent selects the root-level branch below, which appends the copy after
            // every node of the site.
            var newParent = GetParentNode(nodeId);

            var node = Repository.Get(nodeId);
            if (node == null)
                return;

            var rootLeft = node.Left;
            var rootRight = node.Right;
            var siteId = node.SiteId;
            // The site's identifiers, taken before copying; each identifier the copy assigns is
            // added, so no two copied nodes get the same one.
            var idNames = Repository.DbSet.Where(c => c.SiteId == siteId).Select(c => c.Identifier).ToList();
            var referenceRelationLogic = nodeReferenceRelationLogic;
            //作用域
            using var scope = serviceScopeFactory.CreateScope();
            var provider = scope.ServiceProvider;
            var logicHelper = provider.GetService<NodeLogicHelper>();
            var nodeCollectRelationLogic = provider.GetService<NodeCollectRelationLogic>();
            if (newParent != null)
            {
                var newParentRight = newParent.Right;
                // Width of the subtree in nested-set numbers: a root 2..5 has width 4.
                int addWidth = rootRight - rootLeft + 1;
                // The copied subtree itself is untouched by these two updates because its Right
                // values lie below newParentRight, so the list read afterwards still spans
                // rootLeft..rootRight.
                BatchUpdate(n => n.Right >= newParentRight && n.Left > rootRight && n.SiteId == siteId, n => new Node { Left = n.Left + addWidth });
                // Widens the parent and its ancestors. For parent 1..6 holding 2..5 and 3..4, the
                // parent becomes 1..10 and the gap 6..9 opens.
                BatchUpdate(n => n.Right >= newParentRight && n.Right >= rootRight && n.SiteId == siteId, n => new Node { Right = n.Right + addWidth });

                // Nested-set subtree: every node whose Left falls inside the root's range, the
                // root included.
                var list = Repository.DbSet.Where(x => x.Left >= rootLeft && x.Left <= rootRight && x.SiteId == siteId).ToList();
                foreach (var item in list)
                {
                    var newNode = item.AutoMapTo<Node>();

                    //重置标识列的值
                    var tempList = new List<Node> { newNode };
                    // All four reset calls receive the same one-element list, so each acts on the
                    // same cloned node.
                    newNode = referenceRelationLogic.ResetNodesRelations(tempList).FirstOrDefault();
                    newNode = categoryRelationLogic.ResetNodesRelations(tempList, true, true).FirstOrDefault();
                    // This branch passes (true, false), while the root-level branch uses the
                    // method's defaults.
                    newNode = nodeCollectRelationLogic.ResetNodesRelations(tempList, true, false).FirstOrDefault();
                    newNode = logicHelper.ResetNodesStatus(tempList).FirstOrDefault();

                    int i = 1;
                    // Numbering starts at 1 and increases until unused: "news" with "news1" taken
                    // becomes "news2".
                    string newId = $"{newNode.Identifier}{1}";
                    while (idNames.Any(d => d.Equals(newId)))
                    {
                        i++;
                        newId = $"{newNode.Identifier}{i}";
                    }

                    newNode.Identifier = newId;
                    // Recording the new identifier keeps later copies in this loop from choosing
                    // it.
                    idNames.Add(newId);
                    // Moves the clone into the opened gap. With the example above, 2..5 becomes
                    // 6..9 and 3..4 becomes 7..8, making the copy the parent's last child.
                    newNode.Left = newNode.Left + newParentRight - rootLeft;
                    newNode.Right = newNode.Right + newParentRight - rootLeft;
                    Add(newNode);
                }
                // One Save persists all added clones together.
                Save();
            }
            else
            {

                // The copied node exists, so the site has at least one row and Max has a value.
                int rootMaxRight = Repository.DbSet.Where(d => d.SiteId == siteId).Max(c => c.Right);
                // Offset that starts the copy just after the largest Right: site 1..10 copying
                // 1..4 gives addWidth 10 and a copy at 11..14.
                int addWidth = rootMaxRight - rootLeft + 1;
                var list = Repository.DbSet.Where(x => x.Left >= rootLeft && x.Left <= rootRight && x.SiteId == siteId).ToList();
                foreach (var item in list)
                {
                    var newNode = item.AutoMapTo<Node>();

                    //重置标识列的值
                    var tempList = new List<Node> { newNode };
                    newNode = referenceRelationLogic.ResetNodesRelations(tempList).FirstOrDefault();
                    newNode = categoryRelationLogic.ResetNodesRelations(tempList, true, true).FirstOrDefault();
                    newNode = nodeCollectRelationLogic.ResetNodesRelations(tempList).FirstOrDefault();
                    newNode = logicHelper.ResetNodesStatus(tempList).FirstOrDefault();
                    int i = 1;
                    string newId = $"{newNode.Identifier}{1}";
                    while (idNames.Any(d => d.Equals(newId)))
                    {
                        i++;
                        newId = $"{newNode.Identifier}{i}";
                    }

                    newNode.Identifier = newId;
                    idNames.Add(newId);
                    newNode.Left += addWidth;
                    newNode.Right += addWidth;
                    Add(newNode);
                }
                // No existing node is renumbered in this branch; only the appended clones are
                // saved.
                Save();
            }
        }

        public string GetNewIdentifier(string identifier, List<string> identifiers)
        {
            // The identifier choice is left entirely to the repository, including how the supplied
            // identifiers list is used.
            return Repository.GetNewIdentifier(identifier, identifiers);
        }
    }
}
