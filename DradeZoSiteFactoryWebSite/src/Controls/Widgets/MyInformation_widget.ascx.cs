/*
 * Shows the current user's own content items in a grid, with a title link that shows the total
 * count. Page_Load reads the widget's stored PageSize, NodeId, ListType and Status, maps the
 * stored Status choice to a content status code, then binds one page of items and fetches the
 * total with the same filters. RowDataBound fills each row's node link, status name, title link
 * and modify link. For users who are not super admins, it disables the modify link when the item's
 * node path does not match the node ids their roles may view. Node lookups are cached in a
 * dictionary for the life of the control, so rows in the same node share one lookup.
 */
namespace DradeZo.SiteFactory.WebSite.Controls.Widgets
{
    using DradeZo.Framework.Common;
    using DradeZo.Framework.Components;
    using DradeZo.Framework.Controls;
    using DradeZo.SiteFactory;
    using DradeZo.SiteFactory.Bll.AccessManage;
    using DradeZo.SiteFactory.Bll.CommonModel;
    using DradeZo.SiteFactory.Bll.Contents;
    using DradeZo.SiteFactory.Enumerations;
    using DradeZo.SiteFactory.ExtendedControls;
    using DradeZo.SiteFactory.Model.Contents;
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Collections.Generic;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class MyInformation_widget : BaseWidget, IWebPartPermissibility
    {
        protected int m_NodeId;
        /// <summary>
        /// Holds only nodes that were found, so a missing node is looked up again for every row
        /// that refers to it.
        /// </summary>
        protected Dictionary<int, NodeInfo> m_NodeInfoDictionary = new Dictionary<int, NodeInfo>();
        protected int m_ListType;
        protected int m_PageSize = 10;
        protected int m_Status = 100;
        protected string m_OperateCode;
        private bool m_Administrator;
        /// <summary>
        /// Stays empty for super admins, because only non-admins are checked against it in
        /// RowDataBound.
        /// </summary>
        private string m_arrNodeIdManage = "";
        protected ExtendedGridView EgvContent;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Must run before data binding, because RowDataBound reads m_Administrator and
            // m_arrNodeIdManage.
            this.m_Administrator = PEContext.Current.Admin.IsSuperAdmin;
            if (!this.m_Administrator)
            {
                this.m_arrNodeIdManage = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, DradeZo.SiteFactory.Enumerations.OperateCode.NodeViewInNodeTree);
            }
            if (string.IsNullOrEmpty(base.Title))
            {
                base.Title = Resources.DynamicPageResources.Controls_WebPart_Content_Title;
            }
            // A stored PageSize that converts to 0 falls back to 10.
            this.PageSize = WidgetXML.getWidgetPara(base.WidID, "PageSize").CLng(0);
            if (this.PageSize == 0)
            {
                this.PageSize = 10;
            }
            this.NodeId = WidgetXML.getWidgetPara(base.WidID, "NodeId").CLng(0);
            this.ListType = WidgetXML.getWidgetPara(base.WidID, "ListType").CLng(0);
            // The stored value is a choice index from 0 to 7 that is mapped to a status code
            // below; any other value, such as 8, passes through unchanged as the status code.
            this.Status = WidgetXML.getWidgetPara(base.WidID, "Status").CLng(0);
            if (this.Status == 0)
            {
                this.Status = 100;
            }
            else if (this.Status == 1)
            {
                this.Status = 600;
            }
            else if (this.Status == 2)
            {
                this.Status = 0;
            }
            else if (this.Status == 3)
            {
                this.Status = 700;
            }
            else if (this.Status == 4)
            {
                this.Status = 0x258;
            }
            else if (this.Status == 5)
            {
                this.Status = 900;
            }
            else if (this.Status == 6)
            {
                this.Status = 999;
            }
            else if (this.Status == 7)
            {
                this.Status = 50;
            }
            // Starts at offset 0, so only the first PageSize items are shown; the filter is the
            // logged-in user's name rather than the admin name.
            this.EgvContent.DataSource = ContentManage.GetCommonModelInfoListByUserName(0, this.PageSize, PEContext.Current.User.UserName, this.NodeId, (ContentSortType)this.ListType, this.Status, "");
            this.EgvContent.DataBind();
            // Uses the same user, node, sort type and status as the list, so the count matches the
            // filtered set, not only the shown page.
            int totalOfCommonModelInfoByUserName = ContentManage.GetTotalOfCommonModelInfoByUserName(PEContext.Current.User.UserName, this.NodeId, (ContentSortType)this.ListType, this.Status, "");
            // Wraps the title and count in a link to the content management page; the "{$count}"
            // token in the resource text is replaced by the total.
            base.Title = "<a href=" + base.BasePath + SiteConfig.SiteOption.ManageDir + "/Contents/ContentManage.aspx?Status=100 onMouseDown=\"javascript:donothing(event);\" >" + base.Title + "-" + Resources.DynamicPageResources.Controls_WebPart_Count.Replace("{$count}", totalOfCommonModelInfoByUserName.ToString()) + "</a>";
        }

        protected void EgvContent_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                CommonModelInfo dataItem = (CommonModelInfo)e.Row.DataItem;
                int nodeId = dataItem.NodeId;
                string nodeName = "";
                // Checks the per-control cache first and only calls Nodes.GetCacheNodeById on a
                // miss; a null node leaves nodeName empty.
                if (this.m_NodeInfoDictionary.ContainsKey(dataItem.NodeId))
                {
                    nodeName = this.m_NodeInfoDictionary[dataItem.NodeId].NodeName;
                }
                else
                {
                    NodeInfo cacheNodeById = Nodes.GetCacheNodeById(dataItem.NodeId);
                    if (!cacheNodeById.IsNull)
                    {
                        nodeName = cacheNodeById.NodeName;
                        this.m_NodeInfoDictionary.Add(dataItem.NodeId, cacheNodeById);
                    }
                }
                HyperLink link = e.Row.FindControl("LnkNodeLink") as HyperLink;
                link.Text = nodeName;
                // The node name is URL encoded because it can contain characters that are not
                // allowed in a query string.
                link.NavigateUrl = base.BasePath + SiteConfig.SiteOption.ManageDir + "/Contents/ContentManage.aspx?NodeID=" + dataItem.NodeId.ToString() + "&NodeName=" + Server.UrlEncode(nodeName);
                Label label = e.Row.FindControl("LabStatus") as Label;
                label.Text = DradeZo.SiteFactory.Bll.Contents.Status.GetStatusNameByStatusCode(dataItem.Status);
                HyperLink link2 = (HyperLink)e.Row.FindControl("HypTitle");
                link2.ToolTip = dataItem.Title;
                // The full title goes into the tooltip, while the visible text is cut by
                // StringHelper.SubString and ends with "...".
                link2.Text = StringHelper.SubString(dataItem.Title, 0x19, "...");
                string str3 = "javascript:OpenLink(\"Contents/NodeTree.aspx\",\"Contents/ContentView.aspx?";
                // Shop items add IsEschop=true to the view link and edit through the shop product
                // page; all other models use the content pages.
                if (dataItem.ModelTypes == ModelType.Shop)
                {
                    link2.NavigateUrl = str3 + "IsEschop=true&GeneralID=" + dataItem.GeneralId.ToString() + "\")";
                }
                else
                {
                    link2.NavigateUrl = str3 + "GeneralID=" + dataItem.GeneralId.ToString() + "\")";
                }
                HyperLink link3 = (HyperLink)e.Row.FindControl("ContentModify");
                link3.Text = Resources.DynamicPageResources.Controls_WebPart_Content_Modify;
                if (dataItem.ModelTypes == ModelType.Shop)
                {
                    link3.NavigateUrl = base.BasePath + SiteConfig.SiteOption.ManageDir + "/Shop/Product.aspx?Action=Modify&NodeID=" + dataItem.NodeId.ToString() + "&GeneralID=" + dataItem.GeneralId.ToString() + "&ModelID=" + dataItem.ModelId.ToString();
                }
                else
                {
                    link3.NavigateUrl = base.BasePath + SiteConfig.SiteOption.ManageDir + "/Contents/Content.aspx?Action=Modify&NodeID=" + dataItem.NodeId.ToString() + "&GeneralID=" + dataItem.GeneralId.ToString() + "&ModelID=" + dataItem.ModelId.ToString();
                }
                if (!this.m_Administrator)
                {
                    // Builds a comma list of the node id and, when the node has a parent, its
                    // ParentPath; for example node 12 with ParentPath "0,3" gives "12,0,3".
                    string s = nodeId.ToString();
                    NodeInfo info3 = new NodeInfo();
                    if (this.m_NodeInfoDictionary.ContainsKey(dataItem.NodeId))
                    {
                        info3 = this.m_NodeInfoDictionary[dataItem.NodeId];
                    }
                    else
                    {
                        // On a cache miss the node is fetched again but not added to the cache.
                        info3 = DradeZo.SiteFactory.Bll.Contents.Nodes.GetCacheNodeById(nodeId);
                    }
                    if (info3.ParentId > 0)
                    {
                        s = s + "," + info3.ParentPath;
                    }
                    // The modify link is disabled unless StringHelper.FoundCharInArr matches the
                    // node list against the role node ids loaded in Page_Load.
                    if (!StringHelper.FoundCharInArr(s, this.m_arrNodeIdManage))
                    {
                        link3.Enabled = false;
                    }
                }
            }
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
