/*
 * Supplies the fixed catalogue of node permissions that the role-action permission base logic
 * works with, by overriding GetPermissionDataSet with a hard-coded list. Each entry pairs a
 * description shown to administrators with the short Permission key that
 * NodePermissionSetRelationLogic compares against, such as Edit or Audit.
 */
using System.Collections.Generic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
	/// <summary>
	/// 栏目权限集权限业务逻辑
	/// </summary>
	public class NodePermissionSetPermissionLogic : BaseRoleActionPermissionLogic<NodePermission, NodePermissionSetPermissionRepository>
	{
		public NodePermissionSetPermissionLogic(NodePermissionSetPermissionRepository repository) : base(repository)
		{

		}

		protected override IEnumerable<NodePermission> GetPermissionDataSet()
		{
			// Ten entries, rebuilt on every call. The Permission keys are plain strings, so
			// renaming one here breaks any lookup that compares against it, such as the Edit key
			// that GetPermissionNodeIdList uses for contributors.
			var power = new[]
			{
				new NodePermission { DisplayPermission = "查看：拥有查看、前台预览权限", Permission = "Details" },
				new NodePermission {DisplayPermission = "录入：拥有创建、修改稿件、投稿、批量投稿权限", Permission = "Edit" },
				new NodePermission {DisplayPermission = "审核：拥有审核、取消审核、发布、取消发布、批量发布、批量取消发布、退稿权限（节点是叶子节点并启用了多级审核流程，或如果节点不是叶子节点，则不显示批量发布和批量取消发布按钮）", Permission = "Audit" },
				new NodePermission {DisplayPermission = "删除：拥有删除、批量删除权限", Permission = "Delete" },
				new NodePermission {DisplayPermission = "管理：拥有批量移动、导出Excel、重置内容优先级、共享内容到专题栏目权限、设置IP访问限定权限", Permission = "Manage" },
				new NodePermission {DisplayPermission = "归档：拥有归档、按条件归档、批量归档、恢复正常、批量恢复正常", Permission = "Recycle" },
				new NodePermission { DisplayPermission = "标记：拥有设置标记、删除标记权限", Permission = "Tag" },
				new NodePermission { DisplayPermission = "评分：拥有内容评分、修改内容评分权限", Permission = "Score" },
				new NodePermission { DisplayPermission = "评论管理：启用/关闭文章评论功能，审核，管理文章评论", Permission = "Comment" },
				new NodePermission {DisplayPermission = "历史记录：拥有查看历史记录权限", Permission = "History" }
			};

			return power;
		}
	}
}
