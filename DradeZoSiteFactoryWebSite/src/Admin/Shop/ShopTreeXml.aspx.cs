/*
 * Serves the XML that feeds the shop tree one level at a time. It lists the content-type child
 * nodes of the NodeID in the query string, keeps those the current admin may manage and that have
 * shop models, and writes them as tree items. At the top level it also adds a promotional-products
 * entry unless ShowType is 1. CheckPermissions stores its verdict in m_IsShow and AddXTreeItem
 * reads it right after, so the two must run in that order for each node. Nodes with children point
 * their XmlSrc back at this page with their own NodeID, so deeper levels load on demand.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class ShopTreeXml : AdminPage
    {
        protected HtmlForm form1;

        /// <summary>
        /// Verdict shared between CheckPermissions and AddXTreeItem; it starts true and only
        /// non-super-admins ever reassign it, so for a super admin every node passes.
        /// </summary>
        private bool m_IsShow = true;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Clearing the buffer here and ending the response below keep any page markup out of
            // the XML body.
            Response.Clear();
            Response.ContentType = "text/xml; charset=UTF-8";
            Response.CacheControl = "no-cache";

            var xTreeList = new XTreeCollection();
            ContentXml(xTreeList);

            // The tree page forwards ShowType only on the first request, so child requests built
            // from XmlSrc carry no ShowType and read as 0 here.
            bool autoRootNode = (RequestInt32("ShowType") == 1);
            if (string.IsNullOrEmpty(RequestString("NodeID")) && !autoRootNode)
            {
                //第一级时显示促销商品管理
                var item = new XTreeItem();
                item.Text = "促销商品";
                item.Action = "PresentShow.aspx";
                item.ArrPurview = "1";
                item.NodeId = "-1";
                item.Target = "product_main_right";
                item.Expand = "1";
                item.Icon = "Container";
                item.AnchorType = "2";
                xTreeList.Add(item);
            }
            // Response.Write(object) writes the collection's ToString() output, and Response.End
            // then stops the page so nothing follows it.
            Response.Write(xTreeList);
            Response.End();
        }

        //显示栏目
        private void ContentXml(XTreeCollection xTreeList)
        {
            // The parent id comes from the same NodeID query value checked in Page_Load; only
            // nodes of NodeType.Content go on to the permission and model checks.
            var nodeInfos = Nodes.GetNodesListByParentId(DataConverter.CLng(HttpContext.Current.Request.QueryString["NodeID"]));
            foreach (NodeInfo nodeInfo in nodeInfos)
            {
                if (nodeInfo.NodeType == NodeType.Content)
                {
                    AddXTreeItem(xTreeList, nodeInfo);
                }
            }
        }
        /// <summary>
        /// 检查栏目管理权限
        /// </summary>
        /// <param name="nodeInfo"></param>
        private void CheckPermissions(NodeInfo nodeInfo)
        {
            string nodeIdString = "";
            // Super admins skip every check and m_IsShow stays true. For others, the direct
            // permission on the node is tried first, then the child ids, then the parent path,
            // each only if the one before it failed.
            if (!PEContext.Current.Admin.IsSuperAdmin)
            {
                m_IsShow = RolePermissions.AccessCheckNodePermission(OperateCode.ProductAndShop, nodeInfo.NodeId);
                nodeIdString = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.ProductAndShop);
                string tempNodeIds = nodeInfo.NodeId.ToString();
                // The child-id fallback runs only when ArrChildId has a comma after its first
                // character and the direct check failed. The whole ArrChildId string then replaces
                // the node's own id as the set looked up in the role's node ids.
                if (nodeInfo.ArrChildId.IndexOf(",", StringComparison.Ordinal) > 0 && m_IsShow == false)
                {
                    //判断是否包含子栏目权限(子栏目路径)
                    if (!string.IsNullOrEmpty(nodeInfo.ArrChildId))
                    {
                        tempNodeIds = nodeInfo.ArrChildId;
                    }
                    if (StringHelper.FoundCharInArr(nodeIdString, tempNodeIds))
                    {
                        m_IsShow = true;
                    }
                }

                if (nodeInfo.ParentId > 0)
                {
                    // 判断是以栏目前面的权限(父栏目路径)
                    tempNodeIds = nodeInfo.ParentPath + "," + nodeInfo.NodeId.ToString();
                    if (m_IsShow == false)
                    {
                        m_IsShow = StringHelper.FoundCharInArr(nodeIdString, tempNodeIds);
                    }
                }
            }
        }

        private void AddXTreeItem(XTreeCollection xTreeList, NodeInfo nodeInfo)
        {
            // Must run first, since it sets the m_IsShow value tested on the next line.
            CheckPermissions(nodeInfo);
            if (m_IsShow)
            {
                var item = new XTreeItem();
                DataTable dt = ModelManager.GetShopModelListByNodeId(nodeInfo.NodeId, true);
                item.Text = nodeInfo.NodeName;
                // A permitted node is listed only if ModelManager returns at least one shop model
                // row for it; otherwise it is dropped.
                bool putLinkOnSpace = dt.Rows.Count > 0;
                if (putLinkOnSpace)
                {
                    // The node name is XML-encoded and then URL-encoded before it goes into the
                    // ProductShow.aspx query string.
                    string action = "ProductShow.aspx?NodeID=" + nodeInfo.NodeId + "&NodeName=" + HttpContext.Current.Server.UrlEncode(DataSecurity.XmlEncode(nodeInfo.NodeName));
                    item.ArrModelId = "";
                    item.ArrModelName = "";
                    item.ArrPurview = "1";
                    item.Title = "";
                    item.Action = action;
                    item.NodeId = nodeInfo.NodeId.ToString();
                    item.Target = "product_main_right";
                    item.Expand = "0";
                    if (nodeInfo.Child > 0)
                    {
                        // Only nodes with children get an XmlSrc, so expanding one calls this page
                        // again with its NodeID.
                        item.XmlSrc = "ShopTreeXml.aspx?NodeID=" + nodeInfo.NodeId;
                    }
                    string nodeIcon = "Forbid";
                    // The icon follows the node's PurviewType: Open and any unlisted value give
                    // Container, Registered gives HalfOpen, and Full gives Purview.
                    switch ((PurviewType)nodeInfo.PurviewType)
                    {
                        case PurviewType.Open:
                            nodeIcon = "Container";
                            break;
                        case PurviewType.Registered:
                            nodeIcon = "HalfOpen";
                            break;
                        case PurviewType.Full:
                            nodeIcon = "Purview";
                            break;
                        default:
                            nodeIcon = "Container";
                            break;
                    }
                    item.AnchorType = "2";
                    item.Icon = nodeIcon;
                    xTreeList.Add(item);
                }
            }
        }
    }
}
