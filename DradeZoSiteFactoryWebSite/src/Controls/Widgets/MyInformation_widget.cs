/*
 * Lists the current user's content items in a grid and fills each row with node, status, view and
 * modify links. Page_Load first checks whether the user is a super administrator and, if not,
 * loads the node ids their roles may manage. It then reads paging, node, sort and status settings
 * from the widget's stored parameters, binds the first page and puts the total count into the
 * title. Binding raises EgvContent_RowDataBound once per row, and that handler reads the admin
 * flag and the node id list, so both must be set before DataBind.
 */
namespace DradeZo.SiteFactory.WebSite.Controls.Widgets
{
    using DradeZo.Framework.Common;
    using DradeZo.Framework.Components;
    using DradeZo.Framework.Controls;
    using DradeZo.SiteFactory.Bll.AccessManage;
    using DradeZo.SiteFactory.Bll.Contents;
    using DradeZo.SiteFactory.Bll.StaticHtml;
    using DradeZo.SiteFactory.Enumerations;
    using DradeZo.SiteFactory.ModelControls;
    using DradeZo.SiteFactory.Model.Contents;
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Collections.Generic;
    using System.Web.UI.WebControls;

    public class MyInformation_widget : BaseWidget, IWebPartPermissibility
    {
        /// <summary>
        /// Node id list granted to the user's roles for content management; it stays empty for
        /// super administrators, who skip the permission check.
        /// </summary>
        private string m_arrNodeIdManage = "";
        private bool m_Administrator;
        protected int m_ListType;
        /// <summary>
        /// Per-instance cache of nodes already looked up during binding, so rows that share a node
        /// fetch it only once; nodes reported as IsNull are never stored.
        /// </summary>
        protected Dictionary<int, NodeInfo> m_NodeInfoDictionary = new Dictionary<int, NodeInfo>();
        protected int m_NodeId;
        protected string m_OperateCode;
        protected int m_PageSize = 10;
        protected int m_Status = 100;
        protected ExtendedGridView EgvContent;

        protected void EgvContent_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows carry no data item, so only data rows are filled.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                CommonModelInfo dataItem = (CommonModelInfo) e.Row.DataItem;
                int nodeId = dataItem.NodeId;
                string nodeName = "";
                if (this.m_NodeInfoDictionary.ContainsKey(dataItem.NodeId))
                {
                    nodeName = this.m_NodeInfoDictionary[dataItem.NodeId].NodeName;
                }
                else
                {
                    // On a cache miss the node is fetched and, when found, remembered; otherwise
                    // the node name stays empty.
                    NodeInfo cacheNodeById = Nodes.GetCacheNodeById(dataItem.NodeId);
                    if (!cacheNodeById.IsNull)
                    {
                        nodeName = cacheNodeById.NodeName;
                        this.m_NodeInfoDictionary.Add(dataItem.NodeId, cacheNodeById);
                    }
                }
                HyperLink control = e.Row.FindControl("LnkNodeLink") as HyperLink;
                control.Text = nodeName;
                // The node name is URL-encoded because it is placed in the query string.
                control.NavigateUrl = this.BasePath + SiteConfig.SiteOption.ManageDir + "/Contents/ContentManage.aspx?NodeID=" + dataItem.NodeId.ToString() + "&NodeName=" + base.Server.UrlEncode(nodeName);
                Label statusLabel = e.Row.FindControl("LabStatus") as Label;
                statusLabel.Text = global::DradeZo.SiteFactory.Bll.Contents.Status.GetStatusNameByStatusCode(dataItem.Status);
                HyperLink titleLink = (HyperLink) e.Row.FindControl("HypTitle");
                titleLink.ToolTip = dataItem.Title;
                // The full title goes into the tooltip, while the visible text is cut by SubString
                // with a limit of 0x19 (25) and a "..." marker.
                titleLink.Text = StringHelper.SubString(dataItem.Title, 0x19, "...");
                string viewLinkPrefix = "javascript:OpenLink(\"Contents/NodeTree.aspx\",\"Contents/ContentView.aspx?";
                // Shop model items add IsEschop=true to the view URL passed to the client-side
                // OpenLink call; other items pass only GeneralID.
                titleLink.NavigateUrl = (dataItem.ModelTypes == ModelType.ShopModel) ? (viewLinkPrefix + "IsEschop=true&GeneralID=" + dataItem.GeneralId.ToString() + "\")") : (viewLinkPrefix + "GeneralID=" + dataItem.GeneralId.ToString() + "\")");
                HyperLink modifyLink = (HyperLink) e.Row.FindControl("ContentModify");
                modifyLink.Text = BaseUserControl.GetGlobalDynamicPage("Controls_WebPart_Content_Modify");
                // Shop items are edited on Shop/Product.aspx and all others on
                // Contents/Content.aspx; both URLs carry NodeID, GeneralID and ModelID.
                modifyLink.NavigateUrl = (dataItem.ModelTypes == ModelType.ShopModel) ? (this.BasePath + SiteConfig.SiteOption.ManageDir + "/Shop/Product.aspx?Action=Modify&NodeID=" + dataItem.NodeId.ToString() + "&GeneralID=" + dataItem.GeneralId + "&ModelID=" + dataItem.ModelId.ToString()) : (this.BasePath + SiteConfig.SiteOption.ManageDir + "/Contents/Content.aspx?Action=Modify&NodeID=" + dataItem.NodeId.ToString() + "&GeneralID=" + dataItem.GeneralId + "&ModelID=" + dataItem.ModelId.ToString());
                if (!this.m_Administrator)
                {
                    // Rights on the item's node or on any ancestor allow editing: for node 12 with
                    // a ParentPath such as "3,7", the list checked against m_arrNodeIdManage
                    // becomes "12,3,7".
                    string nodeIdList = nodeId.ToString();
                    NodeInfo nodeInfo;
                    if (this.m_NodeInfoDictionary.ContainsKey(dataItem.NodeId))
                    {
                        nodeInfo = this.m_NodeInfoDictionary[dataItem.NodeId];
                    }
                    else
                    {
                        // A node missing from the dictionary is looked up again here, because only
                        // nodes that were found got cached above.
                        nodeInfo = Nodes.GetCacheNodeById(nodeId);
                    }
                    if (nodeInfo.ParentId > 0)
                    {
                        nodeIdList = nodeIdList + "," + nodeInfo.ParentPath;
                    }
                    if (!StringHelper.FoundCharInArr(nodeIdList, this.m_arrNodeIdManage))
                    {
                        // When FoundCharInArr reports no match between the two lists, the modify
                        // link is disabled.
                        modifyLink.Enabled = false;
                    }
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // This must run before DataBind below, because row binding reads the admin flag and
            // the managed node list.
            this.m_Administrator = PEContext.Current.Admin.IsSuperAdmin;
            if (!this.m_Administrator)
            {
                this.m_arrNodeIdManage = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, global::DradeZo.SiteFactory.Enumerations.OperateCode.内容管理);
            }
            if (string.IsNullOrEmpty(base.Title))
            {
                base.Title = BaseUserControl.GetGlobalDynamicPage("Controls_WebPart_Content_Title");
            }
            // A missing or zero PageSize parameter falls back to 10, replacing the 0 that CLng
            // returns as its fallback.
            this.PageSize = DataConverter.CLng(WidgetXML.getWidgetPara(base.WidID, "PageSize"), 0);
            if (this.PageSize == 0)
            {
                this.PageSize = 10;
            }
            this.NodeId = DataConverter.CLng(WidgetXML.getWidgetPara(base.WidID, "NodeId"), 0);
            this.ListType = DataConverter.CLng(WidgetXML.getWidgetPara(base.WidID, "ListType"), 0);
            // A Status of 0 likewise becomes 100, the same status the title link passes to
            // ContentManage.
            this.Status = DataConverter.CLng(WidgetXML.getWidgetPara(base.WidID, "Status"), 0);
            if (this.Status == 0)
            {
                this.Status = 100;
            }
            // Only the first page is bound (start 0, PageSize rows), filtered by user name, node,
            // the sort type taken from ListType, and status.
            this.EgvContent.DataSource = global::DradeZo.SiteFactory.Bll.Contents.ContentManage.GetCommonModelInfoListByUserName(0, this.PageSize, PEContext.Current.User.UserName, this.NodeId, (ContentSortType) this.ListType, this.Status, "");
            this.EgvContent.DataBind();
            // The count uses the same filters, so the title shows the full total and not just the
            // rows on this page.
            int totalOfCommonModelInfoByUserName = global::DradeZo.SiteFactory.Bll.Contents.ContentManage.GetTotalOfCommonModelInfoByUserName(PEContext.Current.User.UserName, this.NodeId, (ContentSortType) this.ListType, this.Status, "");
            // The title becomes a link to ContentManage with Status=100, and {$count} in the
            // localized count text is replaced by the total.
            base.Title = "<a href=" + base.BasePath + SiteConfig.SiteOption.ManageDir + "/Contents/ContentManage.aspx?Status=100 " + "onMouseDown=\"javascript:donothing(event);\" >" + base.Title + "-" + BaseUserControl.GetGlobalDynamicPage("Controls_WebPart_Count").Replace("{$count}", totalOfCommonModelInfoByUserName.ToString()) + "</a>";
        }

        public int PageSize
        {
            get
            {
                return this.m_PageSize;
            }
            set
            {
                this.m_PageSize = value;
            }
        }

        public int NodeId
        {
            get
            {
                return this.m_NodeId;
            }
            set
            {
                this.m_NodeId = value;
            }
        }

        public int ListType
        {
            get
            {
                return this.m_ListType;
            }
            set
            {
                this.m_ListType = value;
            }
        }

        public int Status
        {
            get
            {
                return this.m_Status;
            }
            set
            {
                this.m_Status = value;
            }
        }

        public string OperateCode
        {
            get
            {
                return this.m_OperateCode;
            }
            set
            {
                this.m_OperateCode = value;
            }
        }
    }
}
