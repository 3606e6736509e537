/*
 * Answers which nodes an administrator may act on and which administrators may act on a node,
 * using rows that link a node, an administrator and a node permission set. Permission names are
 * first resolved to permission set ids through NodePermissionLogic and are then matched against
 * these rows. Authorization checks read the current administrator and site from SiteContext. Super
 * admins, site administrators and holders of an all-nodes relation pass without a row lookup.
 * AppendNodePermissionSetRelation builds new rows, and BatchCreate adds and saves a list of them.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
	/// <summary>
	/// 栏目权限集关联关系业务逻辑
	/// </summary>
	public class NodePermissionSetRelationLogic : CachedBaseLogic<NodePermissionSetRelation, GenericCachedRepository<NodePermissionSetRelation, ContentManageDbContext>>
	{
		#region 构造注入...

		private readonly NodePermissionLogic nodePermissionLogic;
		/// <summary>
		/// Checked before any row lookup: a match for the site and administrator grants access to
		/// every node.
		/// </summary>
		private readonly NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic;
		private readonly ISiteProvider siteProvider;

		public NodePermissionSetRelationLogic(GenericCachedRepository<NodePermissionSetRelation, ContentManageDbContext> repository, NodePermissionLogic nodePermissionLogic, NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic, ISiteProvider siteProvider)
			: base(repository)
		{
			this.nodePermissionLogic = nodePermissionLogic;
			this.nodePermissionSetAllRelationLogic = nodePermissionSetAllRelationLogic;
			this.siteProvider = siteProvider;
		}

		#endregion


		/// <summary>内容权限
		/// 获取管理员具有指定栏目权限的全部栏目
		/// </summary>
		public int[] GetNodeIds(int adminId, string permission)
		{
			// Example: if the Edit permission is held by sets 4 and 7, this gives [4, 7]. The
			// result keeps one node id per matching row, so a node linked through both sets
			// appears twice.
			var permissionSetIds = nodePermissionLogic.GetMany(n => n.Permission == permission).Select(n => n.PermissionSetId).ToList();
			return GetMany(n => permissionSetIds.Contains(n.NodePermissionSetId) && n.AdministratorId != null && n.AdministratorId == adminId).Select(t => t.NodeId).ToArray();
		}


		/// <summary>内容权限
		/// 检验是否对栏目有任何操作权限
		/// </summary>
		/// <param name="nodeId">栏目Id</param>
		public bool NodeAuthorize(int nodeId)
		{
			if (SiteContext.Current.Admin.IsSuperAdmin || siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员
				|| nodePermissionSetAllRelationLogic.CheckNodePermissionSetAllRelation(SiteContext.Current.SiteId, SiteContext.Current.Admin.AdministratorInfo.AdministratorId))
			{
				return true;
			}

			// The fallback row lookup only requires a row for the current administrator on the
			// node, whatever its permission set.
			var permissionNodeIds = GetPermissionNodeIds(new[] { nodeId }); //传入需要查询的数据id，返回当前用户具有权限的数据ids
			return permissionNodeIds.Contains(nodeId);
		}

		/// <summary>内容权限
		/// 获取节点拥有权限的管理员
		/// </summary>
		public IEnumerable<int> GetPermissionAdministratorIds(int nodeId, int[] nodePermissionSetIds)
		{
			var uids = new List<int>();
			// Rows without an administrator are dropped before .Value is read. An empty
			// nodePermissionSetIds array yields no ids.
			var adminIds = GetMany(x => nodePermissionSetIds.Contains(x.NodePermissionSetId) && x.NodeId == nodeId).Where(x => x.AdministratorId != null)
				.Select(x => x.AdministratorId.Value);

			if (adminIds.Any())
			{
				uids = uids.Union(adminIds).ToList();
			}

			return uids.Distinct();
		}


		/// <summary>内容权限
		/// 批量新增节点权限设置关联
		/// </summary>
		public void BatchCreate(IList<NodePermissionSetRelation> nodePermissionSetRelations)
		{
			Repository.AddRange(nodePermissionSetRelations);
			Repository.Save();
		}

		/// <summary>内容权限
		/// 附加节点权限设置关联（append:true 表示不清楚原数据，直接添加，且当原数据中已存在新增数据时不做任何处理；append:false 表示先清除原数据，再新增）
		/// </summary>
		public List<NodePermissionSetRelation> AppendNodePermissionSetRelation(NodePermissionSetRelationViewModel nodePermissionSetRelationViewModel, int[] nodeIds)
		{
			var originalNodePermissionSetRelations = new List<NodePermissionSetRelation>();
			var nodePermissionSetRelations = new List<NodePermissionSetRelation>();

			// Replace mode deletes every existing row for the given nodes at once, before the new
			// rows are built. Append mode only loads those rows so it can skip duplicates.
			if (nodePermissionSetRelationViewModel.Append == false)
			{
				BatchDelete(c => nodeIds.Contains(c.NodeId));
			}
			else
			{
				originalNodePermissionSetRelations = GetMany(c => nodeIds.Contains(c.NodeId)).ToList();
			}

			if (nodePermissionSetRelationViewModel.NodePermissionSetRelations != null)
				foreach (var item in nodePermissionSetRelationViewModel.NodePermissionSetRelations)
					foreach (var nodeId in nodeIds)
					{
						// This also overwrites NodeId on the caller's items, leaving each one with
						// the last id in nodeIds.
						item.NodeId = nodeId;
						if (nodePermissionSetRelationViewModel.Append)
						{
							//如果原数据中没有则添加，有则跳过
							if (!originalNodePermissionSetRelations.Any(n => n.NodeId == nodeId && n.AdministratorId == item.AdministratorId && n.NodePermissionSetId == item.NodePermissionSetId))
							{
								nodePermissionSetRelations.Add(new NodePermissionSetRelation { NodeId = nodeId, AdministratorId = item.AdministratorId, NodePermissionSetId = item.NodePermissionSetId });
							}
						}
						else
						{
							nodePermissionSetRelations.Add(new NodePermissionSetRelation { NodeId = nodeId, AdministratorId = item.AdministratorId, NodePermissionSetId = item.NodePermissionSetId });
						}
					}

			// The returned rows are not added to the repository here; BatchCreate adds and saves
			// such a list.
			return nodePermissionSetRelations;
		}



		/// <summary>内容权限
		/// 根据需要查询的数据ids集合，返回权限集范围之内的ids
		/// </summary>
		public int[] GetPermissionNodeIds(int[] validateNodesIds, int? siteId = null)
		{
			// Zero and null both fall back to the current site. The resolved site is used only in
			// the all-nodes shortcut check.
			siteId = siteId != 0 && siteId != null ? siteId : SiteContext.Current.SiteId;

			if (SiteContext.Current.Admin.IsSuperAdmin || siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员
				|| nodePermissionSetAllRelationLogic.CheckNodePermissionSetAllRelation(siteId.Value, SiteContext.Current.Admin.AdministratorInfo.AdministratorId))
			{
				return validateNodesIds;
			}

			var administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
			// Only input ids that have a row for this administrator survive, and Distinct removes
			// duplicates that come from several sets.
			var validateNodeIds_ = GetMany(t => t.AdministratorId == administratorId && validateNodesIds.Contains(t.NodeId)).Select(t => t.NodeId);
			return validateNodeIds_.Distinct().ToArray();
		}


		/// <summary>内容权限
		/// 管理员在站点中对一种内容模型的栏目具有 managerType 权限的栏目（录入者为 Edit 权限）
		/// </summary>
		public List<int> GetPermissionNodeIdList(int siteId, MoldType moldType, ManagerType managerType, int adminId)
		{
			// Contributors map to Edit. Any other ManagerType uses its enum name, which must equal
			// a Permission key to match anything.
			var permission = managerType == ManagerType.Contributor ? "Edit" : managerType.ToString();
			var nodeIds = GetNodeIds(adminId, permission).Distinct().ToList();
			// Narrows the permitted ids to nodes of the requested site whose mold has the
			// requested MoldType, querying the Nodes set directly.
			return Repository.DbContext.Nodes.Where(n => nodeIds.Contains(n.NodeId) && n.SiteId == siteId && n.Mold.MoldType == moldType).Select(n => n.NodeId).ToList();
		}
	}
}
