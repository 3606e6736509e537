/*
 * Returns one level of shop category nodes as XML for a client tree that loads on demand.
 * Page_Load writes the collection as text/xml and ends the response. ContentXml picks nodes either
 * by a name search or by parent NodeID and keeps only General nodes. For each node it sets the
 * archiving flag and calls AddXTreeItem, which first runs CheckPermissions. The permission results
 * live in instance fields shared across that loop. A node with children gets an XmlSrc pointing
 * back to this page with its NodeID, so expanding it requests the next level.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
	public partial class ProductTreeXml : Web.UI.AdminPage
	{
		/// <summary>
		/// The rights flags start true because CheckPermissions leaves them untouched for a super
		/// admin, who therefore sees every node with full rights.
		/// </summary>
		private bool m_IsNodeShow = true;
		private bool m_IsNodeInput = true;
		private bool m_IsNodeManage = true;
		/// <summary>
		/// Set when a descendant node grants some right. CheckPermissions only ever sets it true,
		/// so ContentXml clears it after each node.
		/// </summary>
		private bool m_IsShow;
		private bool m_IsCurrentNodesManage = true;
		private bool m_NodesManage = true;
		/// <summary>
		/// True for PurviewType 3; AddXTreeItem leaves such nodes out of the tree.
		/// </summary>
		private bool m_Archiving;

		#region Properties

		private bool Administrator
		{
			get
			{
				return PEContext.Current.Admin.IsSuperAdmin;
			}
		}

		#endregion

		#region Event handlers

		protected void Page_Load(object sender, EventArgs e)
		{
			// Clear discards earlier output and End stops the page, so the body holds only the
			// XML.
			Response.Clear();
			Response.ContentType = "text/xml; charset=UTF-8";
			Response.CacheControl = "no-cache";
			var xTreeList = new XTreeCollection();
			ContentXml(xTreeList);
			Response.Write(xTreeList);
			Response.End();
		}

		#endregion

		#region Private methods

		private void ContentXml(XTreeCollection xTreeList)
		{
			//类别
			bool flag = DataConverter.CBoolean(RequestString("IsSearch"));
			IList<NodeInfo> nodes;
			if (flag)
			{
				nodes = Nodes.GetNodesListBySearchNodeName(RequestString("NodeName"));
			}
			else
			{
				nodes = Nodes.GetNodesListByParentId(DataConverter.CLng(Context.Request.QueryString["NodeID"]));
			}

			foreach (NodeInfo model in nodes)
			{
				if (model.NodeType == NodeType.General)
				{
					if (model.PurviewType == 3)
						m_Archiving = true;
					else
						m_Archiving = false;
					AddXTreeItem(xTreeList, model);
					m_IsShow = false;
				}
			}
		}

		private void CheckPermissions(NodeInfo nodeInfo)
		{
			var showNodeIds = string.Empty;
			var inputNodeIds = string.Empty;
			var auditingNodeIds = string.Empty;
			var manageNodeIds = string.Empty;
			var setPurviewsNodeIds = string.Empty;

			// Non-admins get each flag recomputed per node, so values from the previous node do
			// not carry over.
			if (!Administrator)
			{
				//是否有栏目浏览权限
				m_IsNodeShow = RolePermissions.AccessCheckNodePermission(OperateCode.ShopMpNodeShow, nodeInfo.NodeId);
				m_IsNodeInput = RolePermissions.AccessCheckNodePermission(OperateCode.ShopMpNodeInput, nodeInfo.NodeId);
				m_IsNodeManage = RolePermissions.AccessCheckNodePermission(OperateCode.ShopMpNodeManage, nodeInfo.NodeId);
				m_IsCurrentNodesManage = RolePermissions.AccessCheckNodePermission(OperateCode.ShopMpNodeSetNodesPurviews, nodeInfo.NodeId);

				showNodeIds = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.ShopMpNodeShow);
				inputNodeIds = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.ShopMpNodeInput);
				auditingNodeIds = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.ShopMpNodeAuditing);
				manageNodeIds = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.ShopMpNodeManage);
				setPurviewsNodeIds = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.ShopMpNodeSetNodesPurviews);

				m_NodesManage = RolePermissions.AccessCheck(OperateCode.ShopMpNode);

				string nodeArray = nodeInfo.NodeId.ToString();

				//自己还有子栏目
				if (nodeInfo.ArrChildId.IndexOf(",") > 0 && !m_IsNodeShow)
				{
					if (!string.IsNullOrEmpty(nodeInfo.ArrChildId))
						nodeArray = nodeInfo.ArrChildId;
					if (StringHelper.FoundCharInArr(showNodeIds, nodeArray) || StringHelper.FoundCharInArr(inputNodeIds, nodeArray) ||
						 StringHelper.FoundCharInArr(auditingNodeIds, nodeArray) || StringHelper.FoundCharInArr(manageNodeIds, nodeArray))
					{
						m_IsShow = true;
					}
				}
				// For a non-root node, a grant on any id in ParentPath or on the node itself also
				// counts. For example, ParentPath "3" with node 7 checks "3,7".
				if (nodeInfo.ParentId > 0)
				{
					nodeArray = nodeInfo.ParentPath + "," + nodeInfo.NodeId;
					//权限检验
					if (!m_IsNodeShow)
						m_IsNodeShow = StringHelper.FoundCharInArr(showNodeIds, nodeArray);
					if (!m_IsNodeInput)
						m_IsNodeInput = StringHelper.FoundCharInArr(inputNodeIds, nodeArray);
					if (!m_IsNodeManage)
						m_IsNodeManage = StringHelper.FoundCharInArr(manageNodeIds, nodeArray);
					if (!m_IsCurrentNodesManage)
						m_IsCurrentNodesManage = StringHelper.FoundCharInArr(setPurviewsNodeIds, nodeArray);
				}
			}
		}

		private void AddXTreeItem(XTreeCollection xTreeList, NodeInfo nodeInfo)
		{
			CheckPermissions(nodeInfo);


			// A node appears if any right or a descendant grant applies, unless it is archived.
			if (m_IsShow || m_IsNodeShow || m_IsNodeInput || m_IsNodeManage)
			{
				if (!m_Archiving)
				{

					var xTreeItem = new XTreeItem
										{
											Text = nodeInfo.NodeName
										};
					var flag = false;
					var arrModelIds = new StringBuilder();
					var nodeModelName = string.Empty;
					var nodePurview = string.Empty;
					//类别操作
					var xXmlAction = "ProductManage.aspx?NodeID=" + nodeInfo.NodeId + "&NodeName=" + Context.Server.UrlEncode(DataSecurity.XmlEncode(nodeInfo.NodeName));
					var modelRows = ModelManager.GetShopModelListByNodeId(nodeInfo.NodeId, true);
					// The menu string is built only for users with input or manage rights. Each
					// model adds "添加name||type||addPath||管理name||type||managePath", and models are
					// joined by "$$$". flag turns true whenever any model is bound, whatever the
					// rights.
					foreach (DataRow dr in modelRows.Rows)
					{
						if (m_IsNodeInput || m_IsNodeManage)
						{
							StringHelper.AppendString(arrModelIds, dr["ModelId"].ToString());
							if (string.IsNullOrEmpty(nodeModelName))
							{
								nodeModelName = "添加" + dr["ItemName"] + "||" + dr["ModelType"] + "||" + dr["AddInfoFilePath"];
								nodeModelName = nodeModelName + "||管理" + dr["ItemName"] + "||" + dr["ModelType"] + "||" + dr["ManageInfoFilePath"];
							}
							else
							{
								nodeModelName = nodeModelName + "$$$添加" + dr["ItemName"] + "||" + dr["ModelType"] + "||" + dr["AddInfoFilePath"];
								nodeModelName = nodeModelName + "||管理" + dr["ItemName"] + "||" + dr["ModelType"] + "||" + dr["ManageInfoFilePath"];
							}
							if (m_IsCurrentNodesManage)
							{
								//可以设置权限
								nodePurview = "1";
							}
						}
						flag = true;
					}

					xTreeItem.ArrModelId = arrModelIds.ToString();
					xTreeItem.ArrModelName = nodeModelName;
					xTreeItem.ArrPurview = nodePurview;
					xTreeItem.Title = "小贴士：您可以在节点名称上点击鼠标右键，从弹出菜单中选择相关操作。";
					xTreeItem.Action = xXmlAction;
					xTreeItem.NodeId = nodeInfo.NodeId.ToString();
					xTreeItem.Target = "main_right";
					xTreeItem.Expand = "0";
					//子节点
					if (nodeInfo.Child > 0)
					{
						xTreeItem.XmlSrc = "ProductTreeXml.aspx?NodeID=" + nodeInfo.NodeId;
					}
				
					//结构加正常的图标
					var icon = string.Empty;
					// PurviewType 0 maps to Container, 1 to HalfOpen and 2 to Purview; any other
					// value falls back to Container.
					switch (nodeInfo.PurviewType)
					{
						case 0:
							icon = "Container";
							break;
						case 1:
							icon = "HalfOpen";
							break;
						case 2:
							icon = "Purview";
							break;
						default:
							icon = "Container";
							break;
					}

					//能设置权限
					if (m_NodesManage)
					{
						xTreeItem.ArrPurview = "AllowSetNode";
					}
					else
					{
						xTreeItem.ArrPurview = "NoAllowSetNode";
					}

					// AnchorType depends on models and rights. With no bound model the node gets
					// the Forbid icon and 3 (bindable) or 0 (no rights). With input or manage
					// rights it gets 2, and with show only it gets 1. The last branch is reached
					// only through a descendant grant, and it again gives Forbid with 3 or 0.
					if (!flag)
					{
						icon = "Forbid";
						//能设置模型
						if (Administrator || m_IsCurrentNodesManage)
						{
							xTreeItem.AnchorType = "3";
							xTreeItem.Title = "该节点没有绑定内容模型，请在右键弹出菜单中选择[设置节点]绑定内容模型";
						}
						else
						{
							xTreeItem.AnchorType = "0";
							xTreeItem.Title = "您没有该节点的管理权限。";
						}
					}
					else if (m_IsNodeInput || m_IsNodeManage)
					{
						xTreeItem.AnchorType = "2";
					}
					else if (m_IsNodeShow || m_IsNodeInput || m_IsNodeManage)
					{
						xTreeItem.AnchorType = "1";
					}
					else
					{
						icon = "Forbid";
						//能设置权限
						if (m_IsCurrentNodesManage)
						{
							xTreeItem.AnchorType = "3";
							xTreeItem.Title = "该节点没有绑定内容模型，请在右键弹出菜单中选择[设置节点]绑定内容模型";
						}
						else
						{
							xTreeItem.AnchorType = "0";
							xTreeItem.Title = "您没有该节点的管理权限。";
						}
					}
					xTreeItem.Icon = icon;
					xTreeList.Add(xTreeItem);
				}
			}
		}

		#endregion
	}
}
