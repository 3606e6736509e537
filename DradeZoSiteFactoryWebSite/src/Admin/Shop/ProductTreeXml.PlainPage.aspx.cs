/*
 * Returns one level of the admin product node tree as XML, for a client tree that loads its
 * branches on demand. Page_Load clears the response, writes the XTreeCollection as no-cache
 * text/xml, and ends the response. ContentXml reads the children of the NodeID query parameter and
 * keeps only container nodes, flagging archived ones (PurviewType 3). For each such node,
 * CheckPermissions sets the per-node permission flags and AddXTreeItem uses them to decide whether
 * the node is listed, which add/manage model entries it carries, and its icon and anchor type.
 * Nodes with children point their XmlSrc back at this page, so each expansion requests the next
 * level.
 */
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Contents;
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class ProductTreeXml : Page
    {
        /// <summary>
        /// Set to true when a role grants rights on one of the node's descendants, so the node
        /// still shows as a path to them. ContentXml resets it after each node so the grant does
        /// not carry over to the next sibling.
        /// </summary>
        private bool m_IsShow;
        /// <summary>
        /// Set from PurviewType 3 just before each AddXTreeItem call; nodes flagged this way are
        /// left out.
        /// </summary>
        private bool m_Archiving;
        protected HtmlForm form1;

        #region —È÷§»®œﬁ

        /// <summary>
        /// The flags start true, and super admins keep these values because CheckPermissions
        /// returns early for them. For other users, all four flags are recomputed on each node.
        /// </summary>
        private bool m_IsNodeShow = true;
        private bool m_IsNodeInput = true;
        private bool m_IsNodeManage = true;
        private bool m_IsCurrentNodesManage = true;
        private bool Administrator
        {
            get { return PEContext.Current.Admin.IsSuperAdmin; }
        }

        #endregion


        protected void Page_Load(object sender, EventArgs e)
        {
            // Clearing first leaves only the XML in the body. Response.End then stops the rest of
            // the page from writing any more output.
            Response.Clear();

            Response.ContentType = "text/xml; charset=UTF-8";

            Response.CacheControl = "no-cache";

            var xTreeList = new XTreeCollection();
            ContentXml(xTreeList);

            Response.Write(xTreeList.ToString());
            Response.End();
        }

        private void ContentXml(XTreeCollection xTreeList)
        {
            // Only container nodes under the requested parent become tree items.
            var nodeList = Nodes.GetNodesListByParentId(DataConverter.CLng(HttpContext.Current.Request.QueryString["NodeID"]));
            foreach (var nodeInfo in nodeList)
            {
                if (nodeInfo.NodeType == NodeType.Container)
                {
                    m_Archiving = nodeInfo.PurviewType == 3;
                    AddXTreeItem(xTreeList, nodeInfo);
                    m_IsShow = false;
                }
            }
        }

        private void CheckPermissions(NodeInfo nodeInfo)
        {
            if (Administrator) return;
            // These are direct grants on the node itself; the code below can widen them through
            // ancestor and descendant ids.
            m_IsNodeShow = RolePermissions.AccessCheckNodePermission(OperateCode.Shop_ProductManage_Show, nodeInfo.NodeId);
            m_IsNodeInput = RolePermissions.AccessCheckNodePermission(OperateCode.Shop_ProductManage_Add, nodeInfo.NodeId);
            m_IsNodeManage = RolePermissions.AccessCheckNodePermission(OperateCode.Shop_ProductManage_Edit, nodeInfo.NodeId);
            m_IsCurrentNodesManage = RolePermissions.AccessCheckNodePermission(OperateCode.Shop_ProductManage_AllManage, nodeInfo.NodeId);

            // These are the node-id lists each of the admin's roles holds for show, add, examine,
            // edit and all-manage.
            var strNodeid1 = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.Shop_ProductManage_Show);
            var strNodeid2 = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.Shop_ProductManage_Add);
            string strNodeId3 = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.Shop_ProductManage_Examine);
            var strNodeid4 = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.Shop_ProductManage_Edit);
            var strNodeid5 = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.Shop_ProductManage_AllManage);

            var arrId = nodeInfo.NodeId.ToString();
            // This runs only when ArrChildId contains a comma and show was not granted directly.
            // If the show, add, examine or edit list matches an id among the children, m_IsShow is
            // raised.
            if (nodeInfo.ArrChildId.IndexOf(",", StringComparison.Ordinal) > 0 && !m_IsNodeShow)
            {
                if (!string.IsNullOrEmpty(nodeInfo.ArrChildId))
                {
                    arrId = nodeInfo.ArrChildId;
                }
                if (StringHelper.FoundCharInArr(strNodeid1, arrId) || StringHelper.FoundCharInArr(strNodeid2, arrId) || StringHelper.FoundCharInArr(strNodeId3, arrId) || StringHelper.FoundCharInArr(strNodeid4, arrId))
                {
                    m_IsShow = true;
                }
            }
            // For a non-root node, the checked ids are the parent path plus the node's own id. For
            // example, ParentPath "0,3" and NodeId 7 give "0,3,7", so a grant held on ancestor 3
            // can raise any flag that is still false.
            if (nodeInfo.ParentId > 0)
            {
                arrId = nodeInfo.ParentPath + "," + nodeInfo.NodeId;

                if (!m_IsNodeShow)
                {
                    m_IsNodeShow = StringHelper.FoundCharInArr(strNodeid1, arrId);
                }
                if (!m_IsNodeInput)
                {
                    m_IsNodeInput = StringHelper.FoundCharInArr(strNodeid2, arrId);
                }
                if (!m_IsNodeManage)
                {
                    m_IsNodeManage = StringHelper.FoundCharInArr(strNodeid4, arrId);
                }
                if (!m_IsCurrentNodesManage)
                {
                    m_IsCurrentNodesManage = StringHelper.FoundCharInArr(strNodeid5, arrId);
                }
            }
        }


        private void AddXTreeItem(XTreeCollection xTreeList, NodeInfo nodeInfo)
        {
            CheckPermissions(nodeInfo);
            // The node is skipped unless a descendant grant, show, add or edit applies to it;
            // archived nodes are skipped as well.
            if (!m_IsShow && !m_IsNodeShow && !m_IsNodeInput && !m_IsNodeManage) return;
            if (m_Archiving) return;
            var xTreeItem = new XTreeItem();
            xTreeItem.Text = nodeInfo.NodeName;
            var flag = false;
            var arrModelString = new StringBuilder();
            var arrModel = "";
            var arrPurview = "";
            // The node name is XML-encoded and then URL-encoded for the query string of the
            // ProductManage link.
            var action = "ProductManage.aspx?NodeID=" + nodeInfo.NodeId + "&NodeName=" + HttpContext.Current.Server.UrlEncode(DataSecurity.XmlEncode(nodeInfo.NodeName));

            var modelTable = ModelManager.GetShopModelListByNodeId(nodeInfo.NodeId, true);

            // Each bound shop model adds an "add" entry and a "manage" entry, each formatted as
            // name||type||path, with entries joined by "$$$". These entries are added only when
            // add or edit is allowed. The flag records that at least one model is bound, whatever
            // the permissions.
            foreach (System.Data.DataRow dataRow in modelTable.Rows)
            {
                if (m_IsNodeInput || m_IsNodeManage)
                {
                    StringHelper.AppendString(arrModelString, dataRow["ModelId"].ToString());
                    if (string.IsNullOrEmpty(arrModel))
                    {
                        arrModel = "添加" + dataRow["ItemName"] + "||" + dataRow["ModelType"] + "||" + dataRow["AddInfoFilePath"];
                        arrModel += "||管理" + dataRow["ItemName"] + "||" + dataRow["ModelType"] + "||" + dataRow["ManageInfoFilePath"];
                    }
                    else
                    {
                        arrModel += "$$$添加" + dataRow["ItemName"] + "||" + dataRow["ModelType"] + "||" + dataRow["AddInfoFilePath"];
                        arrModel += "||管理" + dataRow["ItemName"] + "||" + dataRow["ModelType"] + "||" + dataRow["ManageInfoFilePath"];
                    }
                    if (m_IsCurrentNodesManage)
                        arrPurview = "1";
                }
                flag = true;
            }

            xTreeItem.ArrModelId = arrModelString.ToString();
            xTreeItem.ArrModelName = arrModel;
            xTreeItem.ArrPurview = arrPurview;
            xTreeItem.Title = "小贴士：您可以在节点名称上点击鼠标右键，从弹出菜单中选择相关操作。";
            xTreeItem.Action = action;
            xTreeItem.NodeId = nodeInfo.NodeId.ToString();
            xTreeItem.Target = "main_right";
            xTreeItem.Expand = "0";
            // Only nodes with children get XmlSrc, which the client uses to fetch their level from
            // this page.
            if (nodeInfo.Child > 0)
            {
                xTreeItem.XmlSrc = "ProductTreeXml.aspx?NodeID=" + nodeInfo.NodeId;
            }
            var icon = "";
            // PurviewType 0 maps to Container, 1 to HalfOpen and 2 to Purview; any other value
            // falls back to Container.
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
            // The final ArrPurview depends only on the all-manage flag.
            if (m_IsCurrentNodesManage)
            {
                xTreeItem.ArrPurview = "AllowSetNode";
            }
            else
            {
                xTreeItem.ArrPurview = "NoAllowSetNode";
            }
            // With no bound model, the icon is Forbid. Anchor type 3, with a hint to bind a model,
            // is given to admins and all-manage holders; everyone else gets anchor type 0 and a
            // no-permission title.
            if (!flag)
            {
                icon = "Forbid";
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
                // Anchor type 2 is for users who may add or edit; anchor type 1 below is for show
                // only.
                xTreeItem.AnchorType = "2";
            }
            else if (m_IsNodeShow || m_IsNodeInput || m_IsNodeManage)
            {
                xTreeItem.AnchorType = "1";
            }
            else
            {
                // This branch is reached when models are bound but show, add and edit are all
                // denied, so the node is listed only because of a descendant grant.
                icon = "Forbid";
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
