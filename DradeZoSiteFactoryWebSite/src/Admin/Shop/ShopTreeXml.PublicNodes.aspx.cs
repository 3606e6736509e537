/*
 * Serves one level of the shop category tree as XML for the tree control. ContentXml fetches the
 * child nodes of the requested NodeID and passes each public node to AddXTreeItem. AddXTreeItem
 * first calls CheckPermissions, which sets three instance flags, and then reads those flags to
 * decide whether to emit the node, which icon it gets and whether it is clickable. A node with
 * children gets an XmlSrc pointing back to this page, so deeper levels load only when they are
 * requested. On a root-level request, a fixed promotions entry is appended after the nodes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ShopTreeXml : AdminPage
    {
        protected HtmlForm form1;

        /// <summary>
        /// These flags are shared between CheckPermissions and AddXTreeItem. They start true and
        /// change only for non-super admins, so a super admin sees and manages every listed node.
        /// For other admins, all three flags are reassigned for each node before they are read.
        /// </summary>
        private bool m_IsShow = true;
        private bool m_IsManage = true;
        private bool m_IsCurrentNodesManage = true;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Clearing the response and then calling Response.End below keeps the page's own
            // markup out of the output, so the output is only the XML tree.
            Response.Clear();
            Response.ContentType = "text/xml; charset=UTF-8";
            Response.CacheControl = "no-cache";
            var xTreeList = new XTreeCollection();
            ContentXml(xTreeList);

            // The promotions entry is added only when no NodeID is given and ShowType is not 1.
            // Child requests built from XmlSrc carry a NodeID, so they never add it. For example,
            // the initial request with ShowType=0 and no NodeID does add it.
            bool tmpBl = RequestInt32("ShowType") == 1;
            if (string.IsNullOrEmpty(RequestString("NodeID")) && !tmpBl)
            {
                // This fixed entry opens PresentShow.aspx in the main_right frame. It is already
                // expanded and uses AnchorType 2, the same value that manageable nodes get.
                var xTreeItem = new XTreeItem
                                    {
                                        Text = "促销商品",
                                        Action = "PresentShow.aspx",
                                        ArrPurview = "1",
                                        NodeId = "-1",
                                        Target = "main_right",
                                        Expand = "1",
                                        Icon = "Container",
                                        AnchorType = "2"
                                    };
                xTreeList.Add(xTreeItem);
            }
            Response.Write(xTreeList);
            Response.End();
        }

        private void ContentXml(XTreeCollection xTreeList)
        {
            // Only the direct children of NodeID are read. Nodes whose type is not PublicNode are
            // dropped here and never reach the permission check.
            IList<NodeInfo> tmpnodeInfos = Nodes.GetNodesListByParentId(DataConverter.CLng(HttpContext.Current.Request.QueryString["NodeID"]));
            foreach (NodeInfo nodeInfo in tmpnodeInfos)
            {
                if (nodeInfo.NodeType == Enumerations.NodeType.PublicNode)
                    AddXTreeItem(xTreeList, nodeInfo);
            }
        }

        private void CheckPermissions(NodeInfo nodeInfo)
        {
            string m_RoleNodeId = "";
            string m_RoleNodeId2 = "";
            string m_RoleNodeId3 = "";
            // A non-super admin first gets the node's own show, edit and manage permissions. Then
            // show may be widened through the node's descendants, and each of the three flags may
            // be widened through the node's parent path.
            if (!PEContext.Current.Admin.IsSuperAdmin)
            {
                m_IsShow = RolePermissions.AccessCheckNodePermission(Enumerations.OperateCode.ContentControl_Shop_ShowContent, nodeInfo.NodeId);
                m_IsManage = RolePermissions.AccessCheckNodePermission(Enumerations.OperateCode.ContentControl_Shop_ContentEdit, nodeInfo.NodeId);
                m_IsCurrentNodesManage = RolePermissions.AccessCheckNodePermission(Enumerations.OperateCode.ContentControl_Shop_ContentManagement, nodeInfo.NodeId);

                m_RoleNodeId = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, Enumerations.OperateCode.ContentControl_Shop_ShowContent); //要验证的权限
                m_RoleNodeId2 = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, Enumerations.OperateCode.ContentControl_Shop_ContentEdit); //要验证的权限
                m_RoleNodeId3 = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, Enumerations.OperateCode.ContentControl_Shop_ContentManagement);//内容管理权限
                string tmpNodeId;

                tmpNodeId = nodeInfo.NodeId.ToString();
                // An index above 0 means ArrChildId holds more than one ID, for example "5,8,9".
                // In that case the whole list replaces the single node ID when it is matched
                // against the show and edit role node lists.
                if (nodeInfo.ArrChildId.IndexOf(",", StringComparison.Ordinal) > 0 && !m_IsShow)
                {
                    if (!string.IsNullOrEmpty(nodeInfo.ArrChildId))
                        tmpNodeId = nodeInfo.ArrChildId;
                    if (StringHelper.FoundCharInArr(m_RoleNodeId, tmpNodeId) || //显示内容
                        StringHelper.FoundCharInArr(m_RoleNodeId2, tmpNodeId)) //编辑内容
                        m_IsShow = true;
                }
                // Only nodes below the top level are checked here. The node ID is appended to its
                // parent path, so ParentPath "1,4" and NodeId 9 give "1,4,9", and each role list
                // is tested against that chain.
                if (nodeInfo.ParentId > 0)
                {
                    tmpNodeId = nodeInfo.ParentPath + "," + nodeInfo.NodeId;
                    // Each flag is only ever raised here, never cleared, so a permission granted
                    // directly on the node is kept.
                    if (!m_IsShow)
                        m_IsShow = StringHelper.FoundCharInArr(m_RoleNodeId, tmpNodeId); //显示内容
                    if (!m_IsManage)
                        m_IsManage = StringHelper.FoundCharInArr(m_RoleNodeId2, tmpNodeId); //编辑内容
                    if (!m_IsCurrentNodesManage)
                        m_IsCurrentNodesManage = StringHelper.FoundCharInArr(m_RoleNodeId3, tmpNodeId); //内容管理
                }
            }
        }

        /// <summary>
        /// 添加菜单对象到栏目列表中
        /// </summary>
        private void AddXTreeItem(XTreeCollection xTreeList, NodeInfo nodeInfo)
        {
            // CheckPermissions must run first, because it sets the flags tested on the next line.
            CheckPermissions(nodeInfo);
            if (m_IsShow || m_IsManage)
            {
                var xTreeItem = new XTreeItem();
                // A node is emitted only if this query returns at least one row. A node with no
                // rows is skipped even if it has permission.
                DataTable tmpDt = ModelManager.GetShopModelListByNodeId(nodeInfo.NodeId, true);
                xTreeItem.Text = nodeInfo.NodeName;
                bool iscontent = tmpDt.Rows.Count > 0;
                if (iscontent)
                {
                    // The node name is XML-encoded and then URL-encoded, so it can sit safely in
                    // the query string of the Action link.
                    string tmpAction = "ProductShow.aspx?NodeID=" + nodeInfo.NodeId + "&NodeName=" +
                                       HttpContext.Current.Server.UrlEncode(DataSecurity.XmlEncode(nodeInfo.NodeName));
                    xTreeItem.ArrModelId = "";
                    xTreeItem.ArrModelName = "";
                    xTreeItem.ArrPurview = "1";
                    xTreeItem.Title = "";
                    xTreeItem.Action = tmpAction;
                    xTreeItem.NodeId = nodeInfo.NodeId.ToString();
                    xTreeItem.Target = "main_right";
                    xTreeItem.Expand = "0";
                    
                    // XmlSrc carries only NodeID and not ShowType. Expanding this node therefore
                    // requests its children from this same page.
                    if (nodeInfo.Child > 0)
                    {
                        xTreeItem.XmlSrc = "ShopTreeXml.aspx?NodeID=" + nodeInfo.NodeId;
                    }

                    string tmpStr = "";
                    // With edit rights, the icon follows PurviewType: 0 gives Container, 1 gives
                    // HalfOpen, 2 gives Purview, and any other value gives Container. The item
                    // also uses AnchorType 2.
                    if (m_IsManage)
                    {
                        switch (nodeInfo.PurviewType)
                        {
                            case 0:
                                tmpStr = "Container";
                                break;
                            case 1:
                                tmpStr = "HalfOpen";
                                break;
                            case 2:
                                tmpStr = "Purview";
                                break;
                            default:
                                tmpStr = "Container";
                                break;
                        }
                        xTreeItem.AnchorType = "2";
                    }
                    else
                    {
                        // A node that is visible only through show rights gets the Forbid icon, a
                        // denial message as its Title, and AnchorType 0 instead of 2.
                        tmpStr = "Forbid";
                        xTreeItem.Title = "您没有权限查看该节点下的内容";
                        xTreeItem.AnchorType = "0";
                    }
                    xTreeItem.Icon = tmpStr;
                    xTreeList.Add(xTreeItem);
                }
            }
        }
    }
}
