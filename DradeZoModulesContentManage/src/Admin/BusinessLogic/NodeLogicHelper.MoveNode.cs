/*
 * Moves a nested-set subtree (a node and every node whose Left lies inside its Left..Right span)
 * from one site to another, either under a chosen parent or as a new top-level node. The root and
 * its descendants are copied with audit, relation and status fields reset by the helper methods
 * below. Each copy gets the target site, a site-adjusted identifier and shifted Left/Right/Depth
 * values. Then the original subtree's permission-set links are deleted, the source node is
 * deleted, and the caches of both sites are cleared.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.MediatR;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class NodeLogicHelper : IInjectedService
    {
        /// <summary>
        /// targetNodeId null means the moved subtree becomes a root in the target site; otherwise
        /// it is appended as the last child of that node.
        /// </summary>
        public void MoveNode(int sourceSiteId, int targetSiteId, int sourceNodeId, int? targetNodeId)
        {

            #region 先来到了这个节点转换为移动后的节点
            var sourceNode = nodeLogic.GetEntity(sourceNodeId);
            // The moved root is copied from sourceNode rather than edited in place, and sourceNode
            // keeps the original Left/Right/Depth used by the offset formulas below.
            var node = nodeLogic.MapperNode(sourceNode, 0, false);
            node.SiteId = targetSiteId;
            node.Identifier = nodeLogic.SetIdentifier(node.Identifier, targetSiteId);
            List<Node> tempList = new List<Node>();
            tempList.Add(node);
            // The reset helpers mutate the list items in place and return the same list, so
            // FirstOrDefault yields the same node object each time.
            node = ResetNodesAuditProcess(tempList).FirstOrDefault();//主要是审核字段
            using (var scope = serviceScopeFactory.CreateScope())
            {
                // NodeCollectRelationLogic is resolved from a fresh scope created here rather than
                // taken from this class's fields.
                var nodeFieldLogic = scope.ServiceProvider.GetService<NodeCollectRelationLogic>();

                node = nodeFieldLogic.ResetNodesRelations(tempList, false, true)
                     .FirstOrDefault();//主要是栏目字段

                node = ResetNodesStatus(tempList).FirstOrDefault();//主要是状态字段


                #region 移动节点数据库更新
                int deleteLeft = sourceNode.Left;
                int deleteRight = sourceNode.Right;
                // Counts the source root plus all its descendants; count * 2 is the width of
                // Left/Right numbers the subtree needs, e.g. Left 4 and Right 9 give 3 nodes and a
                // width of 6.
                int count = nodeLogic.Count(x => x.Left >= deleteLeft && x.Left <= deleteRight && x.SiteId == sourceSiteId);
                int deleteDepth = sourceNode.Depth;

                int newNodeLeft;

                // Ids are captured before any copies are added, so they name only the original
                // source-site subtree whose permission links are removed later.
                List<int> moveIds = nodeLogic.GetMany(x => x.Left >= deleteLeft && x.Left <= deleteRight && x.SiteId == sourceSiteId).Select(c => c.NodeId).ToList();

                //移动后是作为了另一个节点的一个子节点
                if (targetNodeId.HasValue)
                {
                    var stationNode = nodeLogic.GetEntity(targetNodeId.Value);
                    // The subtree is inserted just before the station's Right, making it the
                    // station's last child.
                    newNodeLeft = stationNode.Right;

                    // Opens a gap of count * 2 by shifting every Right at or after the insertion
                    // point, including the station's own Right; with a station Right of 12 and
                    // width 6 it becomes 18.
                    nodeLogic.BatchUpdate(n => n.Right >= newNodeLeft && n.SiteId == targetSiteId, d => new Node
                    {
                        Right = d.Right + count * 2
                    });
                    nodeLogic.BatchUpdate(n => n.Left >= newNodeLeft && n.Right >= newNodeLeft && n.SiteId == targetSiteId, d => new Node
                    {
                        Left = d.Left + count * 2
                    });

                    #region 添加节点
                    // Offsets are relative to the source root, so with stationNode.Right read as
                    // 12 and source 4..9 the copy gets Left 12 and Right 17, and Depth is the
                    // station's Depth plus one.
                    node.Left = stationNode.Right + sourceNode.Left - deleteLeft;
                    node.Right = stationNode.Right - deleteLeft + sourceNode.Right;
                    node.Depth = stationNode.Depth + 1 + sourceNode.Depth - deleteDepth;
                    nodeLogic.Add(node);
                    UpdateDataByNewNode(sourceNode, node);
                    #endregion

                    // Strict bounds exclude the source root itself, which was added above; Mold is
                    // loaded so MapperNode can copy it.
                    var ents = nodeLogic.Repository.DbSet.Where(x => x.Left > deleteLeft && x.Left < deleteRight && x.SiteId == sourceSiteId).Include(c => c.Mold).ToList();
                    ents = ResetNodesAuditProcess(ents);
                    ents = nodeFieldLogic.ResetNodesRelations(ents, false, true);
                    ents = ResetNodesStatus(ents);
                    foreach (var entity in ents)
                    {
                        var descendantCopy = nodeLogic.MapperNode(entity, 0, false);
                        descendantCopy.SiteId = targetSiteId;
                        descendantCopy.Identifier = nodeLogic.SetIdentifier(entity.Identifier, targetSiteId);
                        descendantCopy.Left = stationNode.Right + entity.Left - deleteLeft;
                        descendantCopy.Right = stationNode.Right - deleteLeft + entity.Right;
                        descendantCopy.Depth = stationNode.Depth + 1 + entity.Depth - deleteDepth;
                        // Cleared again on the copy, since MapperNode builds it from the entity
                        // after the reset.
                        descendantCopy.AuditProcessId = null;
                        // Only descendant copies get this view-path step; the moved root does not.
                        nodeLogic.SetMoveNodeViewPath(descendantCopy);
                        nodeLogic.Add(descendantCopy);
                        UpdateDataByNewNode(entity, descendantCopy);
                    }

                    // All added nodes are committed in one Save after the loop.
                    nodeLogic.Save();
                }
                //移动的节点是目标的根节点
                else
                {
                    var max = nodeLogic.Repository.DbSet.Where(d => d.SiteId == targetSiteId);
                    // New roots are appended after the highest Right in the target site, or start
                    // at 1 if the site is empty; with max Right 20 the source 4..9 lands at 21..26
                    // with Depth 0.
                    newNodeLeft = max.Any() ? max.Max(c => c.Right) + 1 : 1;

                    #region 添加节点
                    node.Left = newNodeLeft + sourceNode.Left - deleteLeft;
                    node.Right = newNodeLeft - deleteLeft + sourceNode.Right;
                    node.Depth = sourceNode.Depth - deleteDepth;
                    nodeLogic.Add(node);
                    UpdateDataByNewNode(sourceNode, node);
                    #endregion

                    // The descendants are selected by both Left and Right bounds of the source
                    // root, which excludes the root itself.
                    var ents = nodeLogic.Repository.DbSet.Where(x => x.Left > sourceNode.Left && x.Right < sourceNode.Right && x.SiteId == sourceSiteId).Include(c => c.Mold).ToList();
                    ents = ResetNodesAuditProcess(ents);
                    ents = nodeFieldLogic.ResetNodesRelations(ents, false, true);
                    ents = ResetNodesStatus(ents);
                    foreach (var entity in ents)
                    {
                        var descendantCopy = nodeLogic.MapperNode(entity, 0, false);
                        descendantCopy.SiteId = targetSiteId;
                        descendantCopy.Identifier = nodeLogic.SetIdentifier(entity.Identifier, targetSiteId);
                        descendantCopy.Left = newNodeLeft + entity.Left - deleteLeft;
                        descendantCopy.Right = newNodeLeft - deleteLeft + entity.Right;
                        descendantCopy.Depth = entity.Depth - deleteDepth;
                        descendantCopy.AuditProcessId = null;
                        nodeLogic.SetMoveNodeViewPath(descendantCopy);
                        nodeLogic.Add(descendantCopy);
                        UpdateDataByNewNode(entity, descendantCopy);
                    }
                    nodeLogic.Save();
                }

                #region 删除节点与权限集关联关系

                // Ids are deleted in chunks of 2000 so each Contains filter holds at most 2000
                // values; 4500 ids give Math.Ceiling(2.25) = 3 passes of 2000, 2000 and 500.
                if (moveIds.Count > 2000)
                {
                    List<int> subIds = new List<int>();
                    for (int i = 0; i < Math.Ceiling(moveIds.Count() / 2000.0); i++)
                    {
                        subIds = moveIds.Skip(i * 2000).Take(2000).ToList();
                        nodePermissionSetRelationLogic.BatchDelete(c => subIds.Contains(c.NodeId));
                    }
                }
                else
                {
                    nodePermissionSetRelationLogic.BatchDelete(c => moveIds.Contains(c.NodeId));
                }
               

                // Clears the permission cache after the link rows are deleted.
                nodePermissionSetRelationLogic.ClearCache();
                #endregion


                // The node cache entry is dropped before the node itself is deleted, and the
                // caches of both sites are cleared afterwards, since each site's tree has changed.
                DeleteNodeCache(sourceNodeId);
                nodeLogic.DeleteNode(sourceNodeId, sourceSiteId);
                nodeLogic.ClearCache(sourceSiteId);
                nodeLogic.ClearCache(targetSiteId);
                #endregion
            }

            #endregion

        }


        /// <summary>
        /// 重置节点列表的审核信息
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        public List<Node> ResetNodesAuditProcess(List<Node> nodes)
        {
            // Clears both the foreign key and the navigation property, so copies made from these
            // nodes point to no audit process.
            nodes.ForEach(x =>
            {
                x.AuditProcessId = null;
                x.AuditProcess = null;
            });
            return nodes;
        }

        /// <summary>
        /// 重置节点状态信息
        /// </summary>
        /// <param name="nodes"></param>
        /// <returns></returns>
        public List<Node> ResetNodesStatus(List<Node> nodes)
        {
            nodes.ForEach(x =>
            {
                x.NodeStatus = x.NodeStatus;
                x.Archived = x.Archived;
            });
            return nodes;
        }

    }
}
