/*
 * Maintains the rows that record one node referencing another: each row holds a NodeId and the
 * ReferenceNodeId it points to. Outgoing references come from the node's comma-separated
 * NodeReferenceRelation string and are diffed against the stored rows. Unchanged links stay, and
 * only removed links are deleted and new ones added. Incoming references are diffed the same way
 * from a list of referring node ids. New outgoing rows go through AppendNodeReferenceRelation,
 * which keeps only targets of the same mold type. Every public change clears the cache afterwards.
 */
using System;
using System.Collections.Generic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
	/// <summary>
	/// 节点引用关系 业务逻辑
	/// </summary>
	public class NodeReferenceRelationLogic : CachedBaseLogic<NodeReferenceRelation, GenericCachedRepository<NodeReferenceRelation, ContentManageDbContext>>
	{
		private readonly GenericCachedRepository<NodeReferenceRelation, ContentManageDbContext> repository;
		private readonly ContentMoldLogicHelper contentMoldLogicHelper;
		private readonly DradeZo.Modules.ContentManage.Data.NodeRepository nodeRepository;

		public NodeReferenceRelationLogic(GenericCachedRepository<NodeReferenceRelation, ContentManageDbContext> repository, ContentMoldLogicHelper contentMoldLogicHelper, DradeZo.Modules.ContentManage.Data.NodeRepository nodeRepository)
			: base(repository)
		{
			this.repository = repository;
			this.contentMoldLogicHelper = contentMoldLogicHelper;
			this.nodeRepository = nodeRepository;
		}


		/// <summary>
		/// 新增节点关联关系
		/// </summary>
		public void AddNodeReferenceRelation(Node node)
		{
			// Each comma-separated piece must parse as an int; for example, "3,5,3" becomes [3,
			// 5].
			var relationNodeIds = Array.ConvertAll(node.NodeReferenceRelation.Split(',', StringSplitOptions.None), int.Parse).Distinct().ToList();
			AppendNodeReferenceRelation(node, relationNodeIds);
			ClearCache();
		}

		/// <summary>
		/// 修改节点关联关系
		/// </summary>
		public void UpdateNodeReferenceRelation(Node node)
		{
			// 节点原始关系集合
			if (!string.IsNullOrEmpty(node.NodeReferenceRelation))
			{
				// Worked example: stored [1, 2, 3] and the string "2,3,4" give the shared ids [2,
				// 3], so 4 is appended and the row pointing to 1 is deleted.
				var originalNodeRelationNodeIds = GetMany(x => x.NodeId == node.NodeId).Select(x => x.ReferenceNodeId).ToList();

				// 改变后的节点关系集合
				var changeNodeRelationIds = Array.ConvertAll(node.NodeReferenceRelation.Split(',', StringSplitOptions.None), int.Parse).Distinct().ToList();

				if (changeNodeRelationIds.Any())
				{
					// 相同的节点
					var sameIds = originalNodeRelationNodeIds.Intersect(changeNodeRelationIds).ToList();

					// 去除相同节点
					changeNodeRelationIds = changeNodeRelationIds.Where(x => !sameIds.Contains(x)).ToList();

					// 移除不同节点
					var originalNodeRelationDifferentIds = originalNodeRelationNodeIds.Where(x => !sameIds.Contains(x)).ToList();

					if (originalNodeRelationDifferentIds.Any())
					{
						BatchDelete(x => x.NodeId == node.NodeId && originalNodeRelationDifferentIds.Contains(x.ReferenceNodeId));
					}
				}

				AppendNodeReferenceRelation(node, changeNodeRelationIds);
			}
			else
			{
				// An empty or null string removes every outgoing reference of the node.
				DeleteNodeReferenceRelation(node.NodeId);
			}

			ClearCache();
		}

		/// <summary>
		/// 修改节点引用关系
		/// </summary>
		public void UpdateNodeReferencedByRelation(Node node, List<int> referencedByNodeIds)
		{
			// Handles the reverse direction, the rows where other nodes reference this node. A
			// null or empty list removes all of them.
			if (referencedByNodeIds != null && referencedByNodeIds.Any())
			{
				referencedByNodeIds = referencedByNodeIds.Distinct().ToList();

				var originalNodeIds = GetMany(r => r.ReferenceNodeId == node.NodeId).Select(r => r.NodeId).ToList();

				var sameIds = originalNodeIds.Intersect(referencedByNodeIds).ToList();

				var addedNodeIds = referencedByNodeIds.Where(id => !sameIds.Contains(id)).ToList();

				// 移除节点
				var deletedIds = originalNodeIds.Where(id => !sameIds.Contains(id)).ToList();

				if (deletedIds.Any())
				{
					BatchDelete(r => r.ReferenceNodeId == node.NodeId && deletedIds.Contains(r.NodeId));
				}

				// 新增节点
				foreach (var nodeId in addedNodeIds)
				{
					// Unlike outgoing references, added referrers are not checked for mold type.
					var relation = new NodeReferenceRelation { NodeId = nodeId, ReferenceNodeId = node.NodeId };
					Add(relation);
				}
			}
			else
			{
				DeleteNodeReferenceRelationByReferenceNodeId(node.NodeId);
			}

			ClearCache();
		}

		/// <summary>
		/// 复制的节点不带原节点的引用关系（在原列表上修改并返回它）
		/// </summary>
		public List<Node> ResetNodesRelations(List<Node> nodes)
		{
			nodes.ForEach(x =>
			{
				x.NodeReferenceCount = 0;
				x.NodeReferenceRelations = null;
				x.NodeReferenceRelation = string.Empty;
			});
			return nodes;
		}

		public void DeleteNodeReferenceRelation(int nodeId)
		{
			// Deletes by row id and clears the cache only when at least one row existed.
			var ids = GetMany(r => r.NodeId == nodeId).Select(s => s.Id).ToList();
			if (ids.Any())
			{
				BatchDelete(ids);
				ClearCache();
			}
		}

		public void DeleteNodeReferenceRelationByReferenceNodeId(int referenceNodeId)
		{
			// Mirror of DeleteNodeReferenceRelation for the rows that point at the given node.
			var ids = GetMany(r => r.ReferenceNodeId == referenceNodeId).Select(s => s.Id).ToList();
			if (ids.Any())
			{
				BatchDelete(ids);
				ClearCache();
			}
		}


		/// <summary>
		/// 获取节点的关系集合
		/// </summary>
		public List<int> GetNodeReferenceRelation(List<int> nodeIds)
		{
			var referenceNodeIds = GetMany(r => nodeIds.Contains(r.NodeId)).Select(s => s.ReferenceNodeId).ToList();

			if (referenceNodeIds.Count > 0)
			{
				// Appends to the caller's list, so nodeIds itself changes. For example, [1] with a
				// row 1→5 becomes [1, 5].
				nodeIds.AddRange(referenceNodeIds);
			}

			return nodeIds.Distinct().ToList();
		}

		/// <summary>
		/// 追加节点引用关系
		/// </summary>
		private void AppendNodeReferenceRelation(Node node, List<int> changeNodeRelationIds)
		{
			// The node cache is cleared first so the candidate query sees current nodes.
			nodeRepository.ClearCache();
			var mold = contentMoldLogicHelper.GetEntity(x => x.MoldId == node.MoldId);
			var moldIds = contentMoldLogicHelper.GetMany(x => x.MoldType == mold.MoldType).Select(x => x.MoldId);

			// Candidates are nodes whose mold has the same MoldType as the referencing node's
			// mold. Ids outside that set, or ids that don't exist, are skipped silently below.
			var relationCandidateNodes = nodeRepository.GetMany(n => n.MoldId != null && moldIds.Contains(n.MoldId.Value) && changeNodeRelationIds.Contains(n.NodeId)).ToList();

			foreach (var nodeId in changeNodeRelationIds)
			{
				var relationNode = relationCandidateNodes.FirstOrDefault(n => n.NodeId == nodeId);
				if (relationNode != null)
				{
					// Adds one row at a time. The public callers clear the cache after this
					// returns.
					var nodeReferenceRelation = new NodeReferenceRelation { NodeId = node.NodeId, ReferenceNodeId = nodeId };
					Add(nodeReferenceRelation);
				}
			}
		}
	}
}
