/*
 * Restores the saved statuses of a node's subtree and of the content under it, as part of the node
 * admin controller. The method finds the node's descendants by nested-set bounds and sorts the
 * not-closed ones, plus the node itself, by the mold type of their content model. It then restores
 * node statuses in two batch updates. For each mold type that has matching nodes, it records
 * re-approval history for previously approved content, has that type's logic restore content
 * status by node, and queues index update instructions for the same content ids. Every node query
 * is scoped to SiteContext.Current's site.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 节点管理。
    /// </summary>
    public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
    {
        #region 为所有需要恢复状态的内容恢复状态。

        /// <summary>
        /// 为所有需要恢复状态的内容恢复状态。
        /// </summary>
        private void RecoveryStatusByNodeId(int nodeId)
        {
            var node = Logic.GetEntity(nodeId);
            var tempList = new List<Node>();
            // Nested-set test: a node with Left 3 and Right 10 covers a child with Left 4 and
            // Right 5, and also covers itself. Nodes whose saved status is Close are left out, so
            // their content is not restored.
            tempList.AddRange(Logic.GetMany(pi => pi.SiteId == SiteContext.Current.SiteId && pi.Left >= node.Left && pi.Right <= node.Right && pi.LastNodeStatus != NodeStatus.Close));
            // Collapses rows that share a NodeId, keeping the first of each group.
            var nocloseList = tempList.GroupBy(pi => pi.NodeId).Select(pi => pi.FirstOrDefault()).ToList();
            // The starting node is added whatever its saved status, so its own content is
            // processed too.
            nocloseList.Add(node);
            // Each pair of lines below maps one MoldType to the ids of the nodes whose MoldId
            // belongs to a mold of that type. Nodes without a MoldId fall into no list.
            int[] articleMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Article).Select(x => x.MoldId).ToArray();
            var articleNodeIds = nocloseList.Where(pi => pi.MoldId.HasValue && articleMoldIds.Contains(pi.MoldId.Value)).Select(pi => pi.NodeId).ToList();
            int[] contentMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Content).Select(x => x.MoldId).ToArray();
            var contentNodeIds = nocloseList.Where(pi => pi.MoldId.HasValue && contentMoldIds.Contains(pi.MoldId.Value)).Select(pi => pi.NodeId).ToArray();
            int[] photoMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Photo).Select(x => x.MoldId).ToArray();
            var photoNodeIds = nocloseList.Where(pi => pi.MoldId.HasValue && photoMoldIds.Contains(pi.MoldId.Value)).Select(pi => pi.NodeId).ToArray();
            int[] videoMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Video).Select(x => x.MoldId).ToArray();
            var videoNodeIds = nocloseList.Where(pi => pi.MoldId.HasValue && videoMoldIds.Contains(pi.MoldId.Value)).Select(pi => pi.NodeId).ToArray();
            int[] publicInformationMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.PublicInformation).Select(x => x.MoldId).ToArray();
            var publicInformationNodeIds = nocloseList.Where(pi => pi.MoldId.HasValue && publicInformationMoldIds.Contains(pi.MoldId.Value)).Select(pi => pi.NodeId).ToArray();
            int[] archiveMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Archive).Select(x => x.MoldId).ToArray();
            var archiveNodeIds = nocloseList.Where(pi => pi.MoldId.HasValue && archiveMoldIds.Contains(pi.MoldId.Value)).Select(pi => pi.NodeId).ToArray();

            // This must run before the next update. That one clears LastNodeStatus, so running
            // them the other way round would make just-restored nodes match this filter and be
            // forced to Open. Nodes with no saved status become Open, and the starting node is
            // excluded from both updates.
            Logic.BatchUpdate(pi => pi.SiteId == SiteContext.Current.SiteId && pi.NodeId != nodeId && pi.LastNodeStatus == null && pi.Left >= node.Left && pi.Right <= node.Right, pi => new Node { NodeStatus = NodeStatus.Open });
            // Puts the saved status back and clears it, so a later run finds nothing saved. Nodes
            // whose saved status already equals their current status are not touched and keep
            // their LastNodeStatus.
            Logic.BatchUpdate(pi => pi.SiteId == SiteContext.Current.SiteId && pi.NodeId != nodeId && pi.LastNodeStatus.HasValue && pi.LastNodeStatus != pi.NodeStatus && pi.Left >= node.Left && pi.Right <= node.Right, pi => new Node { NodeStatus = pi.LastNodeStatus.Value, LastNodeStatus = null });

            // The same three steps repeat below for each mold type, each with its own logic
            // object.
            if (articleNodeIds.Any())
            {
                // Ids are read before RecoveryStatusByNodeIds, so the selection sees LastStatus as
                // it stands before that call. The same ids then get history entries and index
                // instructions.
                int[] contentIds = articleLogic.GetMany(pi => articleNodeIds.Contains(pi.NodeId.Value) && pi.LastStatus == Status.Approve).Select(pi => pi.ContentId).ToArray();
                articleLogic.BatchAddReApproveHistory(contentIds);
                articleLogic.RecoveryStatusByNodeIds(articleNodeIds);
                // Instructions carry this content type's provider name, so each type's ids are
                // sent to its own index.
                indexInstructionProvider.BatchAddUpdateInstruction(articleLogic.GetIndexContentProviderName(), contentIds);
            }
            if (contentNodeIds.Any())
            {
                int[] contentIds = contentLogic.GetMany(pi => contentNodeIds.Contains(pi.NodeId.Value) && pi.LastStatus == Status.Approve).Select(pi => pi.ContentId).ToArray();
                contentLogic.BatchAddReApproveHistory(contentIds);
                contentLogic.RecoveryStatusByNodeIds(contentNodeIds);
                indexInstructionProvider.BatchAddUpdateInstruction(contentLogic.GetIndexContentProviderName(), contentIds);
            }
            if (photoNodeIds.Any())
            {
                int[] contentIds = photoLogic.GetMany(pi => photoNodeIds.Contains(pi.NodeId.Value) && pi.LastStatus == Status.Approve).Select(pi => pi.ContentId).ToArray();
                photoLogic.BatchAddReApproveHistory(contentIds);
                photoLogic.RecoveryStatusByNodeIds(photoNodeIds);
                indexInstructionProvider.BatchAddUpdateInstruction(photoLogic.GetIndexContentProviderName(), contentIds);
            }
            if (videoNodeIds.Any())
            {
                int[] contentIds = videoLogic.GetMany(pi => videoNodeIds.Contains(pi.NodeId.Value) && pi.LastStatus == Status.Approve).Select(pi => pi.ContentId).ToArray();
                videoLogic.BatchAddReApproveHistory(contentIds);
                videoLogic.RecoveryStatusByNodeIds(videoNodeIds);
                indexInstructionProvider.BatchAddUpdateInstruction(videoLogic.GetIndexContentProviderName(), contentIds);
            }

            if (publicInformationNodeIds.Any())
            {
                int[] contentIds = publicInformationLogic.GetMany(pi => publicInformationNodeIds.Contains(pi.NodeId.Value) && pi.LastStatus == Status.Approve).Select(pi => pi.ContentId).ToArray();
                publicInformationLogic.BatchAddReApproveHistory(contentIds);
                publicInformationLogic.RecoveryStatusByNodeIds(publicInformationNodeIds);
                indexInstructionProvider.BatchAddUpdateInstruction(publicInformationLogic.GetIndexContentProviderName(), contentIds);
            }

            if (archiveNodeIds.Any())
            {
                // The block runs whenever archive nodes exist, even if none of their content was
                // previously approved, so status recovery by node does not depend on contentIds
                // being non-empty.
                int[] contentIds = archiveLogic.GetMany(pi => archiveNodeIds.Contains(pi.NodeId.Value) && pi.LastStatus == Status.Approve).Select(pi => pi.ContentId).ToArray();
                archiveLogic.BatchAddReApproveHistory(contentIds);
                archiveLogic.RecoveryStatusByNodeIds(archiveNodeIds);
                indexInstructionProvider.BatchAddUpdateInstruction(archiveLogic.GetIndexContentProviderName(), contentIds);
            }
        }

        #endregion
    }


}
