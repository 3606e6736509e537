/*
 * Lists a node's products in an admin grid and lets staff generate or delete their static HTML
 * pages, one at a time, by grid selection or for the whole node. Page_Load decides whether the
 * user is a super admin and, if not, loads the node ids the role may manage. Page-wide buttons are
 * disabled at load, while row binding uses the same list to disable per-row actions. Generation is
 * handed to HtmlContent, and the browser is then sent to a progress page keyed by the job's
 * CreateId. Deletion removes the files directly and clears each item's create time, and tab,
 * list-type and search choices are kept in hidden fields across postbacks.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.StaticHtml;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Utility;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductHtml : AdminPage
    {
        /// <summary>
        /// Per-request cache of node records keyed by node id, filled during row binding so rows
        /// sharing a node fetch it from Nodes once.
        /// </summary>
        protected Dictionary<int, NodeInfo> m_NodeNameDictionary = new Dictionary<int, NodeInfo>();
        /// <summary>
        /// Comma-separated node ids the staff member may build pages for. It is filled on every
        /// load for non-super-admins, so postback row binding sees it too.
        /// </summary>
        private string m_arrContentNodeIdManage = "";
        /// <summary>
        /// Starts false on each request and is set in Page_Load only for super admins; when true,
        /// the permission checks in this page are skipped.
        /// </summary>
        bool m_Administrator;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (PEContext.Current.Admin.IsSuperAdmin)
            {
                m_Administrator = true;//创始人角色
            }
            else
            {
                m_arrContentNodeIdManage = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.HtmlProductCreate);
            }
            if (!IsPostBack)
            {
                int nodeId = RequestInt32("NodeID");
                if (nodeId > 0)//如果指定了栏目，就显示栏目路径
                {
                    SmpNavigator.AdditionalNode = Nodes.ShowNodeNavigation(nodeId, "ProductHtml.aspx");
                }

                // For a given node, the id list checked is the node id followed by its parent
                // path, so rights recorded for an ancestor are considered too. With no node, a
                // general check for this operation code with -1 is used instead.
                if (!m_Administrator)
                {
                    bool boolmanage = false;
                    if (nodeId > 0)
                    {
                        string tmpNodeIDforPurview = nodeId.ToString();
                        NodeInfo tmpNodeInfo = Nodes.GetCacheNodeById(nodeId);
                        if (tmpNodeInfo.IsNull)
                        {
                            WriteErrMsg("当前栏目不存在，可能被删除了请返回！");
                        }
                        if (tmpNodeInfo.ParentId > 0)
                        {
                            tmpNodeIDforPurview += "," + tmpNodeInfo.ParentPath;
                        }
                        if (DradeZo.Framework.Common.StringHelper.FoundCharInArr(m_arrContentNodeIdManage,tmpNodeIDforPurview))
                        {
                            boolmanage = true;
                        }
                    }
                    else
                    {
                        boolmanage = RolePermissions.AccessCheckNodePermission(OperateCode.HtmlProductCreate, -1);
                    }
                    // Only the page-wide buttons are disabled here; grid rows get their own check
                    // in EgvContents_RowDataBound.
                    if (!boolmanage)
                    {
                        BtnCreateAll.Enabled = false;
                        BtnCreate.Enabled = false;
                        BtnDelete.Enabled = false;
                    }
                }
            }
            //此代码必需要，因为对ContentList重新操作过
            if (DataConverter.CLng(HdnCreated.Value) == 0)
            {
                // Marks the "all content" tab as current whenever HdnCreated holds 0;
                // ShowBookmarks marks the other tabs when one is clicked.
                EliteContentList.Text = "id=\"current\"";
            }
        }
        protected void EgvContents_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows carry no content item and are skipped.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                CommonModelInfo commonModelInfo = new CommonModelInfo();
                commonModelInfo = (CommonModelInfo)e.Row.DataItem;

                int currentNodeId = RequestInt32("NodeID");
                string inputSchName = "";
                NodeInfo nodeInfo = new NodeInfo(true);
                // The node link is filled in only for rows whose node differs from the NodeID in
                // the query, so a node's own listing doesn't repeat its name on every row.
                if (commonModelInfo.NodeId != currentNodeId)
                {
                    currentNodeId = commonModelInfo.NodeId;
                    if (m_NodeNameDictionary.ContainsKey(commonModelInfo.NodeId))
                    {
                        nodeInfo = m_NodeNameDictionary[commonModelInfo.NodeId];
                        inputSchName = nodeInfo.NodeName;
                    }
                    else
                    {
                        nodeInfo = Nodes.GetCacheNodeById(commonModelInfo.NodeId);
                        if (nodeInfo != null)
                        {
                            inputSchName = nodeInfo.NodeName;
                            m_NodeNameDictionary.Add(commonModelInfo.NodeId, nodeInfo);
                        }
                    }

                    HyperLink parentNode = e.Row.FindControl("LnkNodeLink") as HyperLink;
                    parentNode.Text = "[" + inputSchName + "]";
                    parentNode.NavigateUrl = "ProductHtml.aspx?NodeID=" + commonModelInfo.NodeId + "&NodeName=" + Server.UrlEncode(inputSchName);
                }

                HyperLink lnkTitle = e.Row.FindControl("LnkTitle") as HyperLink;
                // Titles longer than 20 characters are cut, e.g. a 25-character title shows its
                // first 20 characters followed by "..".
                lnkTitle.Text = commonModelInfo.Title.Length <= 20 ? commonModelInfo.Title : commonModelInfo.Title.Substring(0, 20) + "..";
                lnkTitle.NavigateUrl = "ProductView.aspx?GeneralID=" + commonModelInfo.GeneralId;

                Image imgItemIcon = e.Row.FindControl("ImgItemIcon") as Image;
                string tmpImgUrlStr = ModelManager.GetCacheModelById(commonModelInfo.ModelId).ItemIcon;
                // Models without an icon fall back to Product.gif.
                if (string.IsNullOrEmpty(tmpImgUrlStr))
                {
                    tmpImgUrlStr = "Product.gif";
                }
                imgItemIcon.ImageUrl = "~/Images/ModelIcon/" + tmpImgUrlStr;


                if (commonModelInfo.LinkType == 0)
                {
                    e.Row.FindControl("PlhLink").Visible = false;
                }

                Label lblIsCreateHtml = e.Row.FindControl("LblIsCreateHtml") as Label;
                // An item counts as generated only if it has a create time later than its last
                // update. An item never generated, or edited since (an equal time included), shows
                // a red cross and cannot be viewed or deleted.
                if (commonModelInfo.CreateTime == null || commonModelInfo.CreateTime.Value <= commonModelInfo.UpdateTime)
                {
                    lblIsCreateHtml.Text = "<span style=\"color:Red\"><b>×</b></span>";
                    ((HyperLink)e.Row.FindControl("LnkHtmlView")).Enabled = false;
                    ((LinkButton)e.Row.FindControl("LnkDeleteHtml")).Enabled = false;
                }
                else
                {
                    // The node may not be resolved yet, because the lookup above runs only for
                    // rows outside the queried node, and the view URL needs the node record.
                    if (m_NodeNameDictionary.ContainsKey(commonModelInfo.NodeId))
                    {
                        nodeInfo = m_NodeNameDictionary[commonModelInfo.NodeId];
                    }
                    else
                    {
                        nodeInfo = Nodes.GetCacheNodeById(commonModelInfo.NodeId);
                        if (!nodeInfo.IsNull)
                        {
                            inputSchName = nodeInfo.NodeName;
                            m_NodeNameDictionary.Add(commonModelInfo.NodeId, nodeInfo);
                        }
                    }
                    lblIsCreateHtml.Text = "<b>√</b>";
                    ((HyperLink)e.Row.FindControl("LnkHtmlView")).NavigateUrl = PagePath.ContentHyperlinkPageName(commonModelInfo, nodeInfo, "0");
                }
                // Per-row check for staff: the row's node id plus its parent path is tested
                // against the role's list, and on failure all three row actions are disabled.
                if (!m_Administrator)
                {
                    string tmpNodeIDforPurview = currentNodeId.ToString();
                    // currentNodeId equals the row's node id here on both branches above. nodeInfo
                    // may still be the placeholder built at the top of this method when neither
                    // lookup ran, so it is fetched for that node.
                    if (nodeInfo.IsNull)
                    {
                        nodeInfo = Nodes.GetCacheNodeById(currentNodeId);
                    }

                    if (nodeInfo.ParentId > 0)
                    {
                        tmpNodeIDforPurview += "," + nodeInfo.ParentPath;
                    }
                    if (!StringHelper.FoundCharInArr(tmpNodeIDforPurview, m_arrContentNodeIdManage))
                    {
                        ((LinkButton)e.Row.FindControl("LnkCreateHtml")).Enabled = false;
                        ((HyperLink)e.Row.FindControl("LnkHtmlView")).Enabled = false;
                        ((LinkButton)e.Row.FindControl("LnkDeleteHtml")).Enabled = false;
                    }
                }
            }
        }

        protected void EgvContents_RowCommand(object sender, CommandEventArgs e)
        {
            // The command argument is the item's GeneralId; CreateHtml passes it on as text, while
            // DeleteHtml uses the parsed number.
            int generalId = DataConverter.CLng(e.CommandArgument.ToString());
            switch (e.CommandName)
            {
                case "CreateHtml":
                    HtmlContent htmlContent;
                    htmlContent = new HtmlContent();
                    htmlContent.CreateMethod = CreateContentType.GeneralIdArray;
                    htmlContent.NodeIdArray = string.Empty;
                    htmlContent.ContentGeneralIdArray = e.CommandArgument.ToString();
                    // The job is identified by CreateId, which the progress page receives in order
                    // to follow it.
                    htmlContent.CommonCreateHtml();

                    ResponseRedirect("CreateHtmlProgress.aspx?workId=" + htmlContent.CreateId);
                    break;
                case "DeleteHtml":
                    DeleteHtml(generalId.ToString());
                    // Rebinding refreshes the generated marks, since DeleteHtml cleared the create
                    // times.
                    EgvContents.DataBind();
                    break;
            }
        }

        protected void BtnCreateAll_Click(object sender, EventArgs e)
        {
            HtmlContent htmlContent;
            htmlContent = new HtmlContent();
            htmlContent.CreateMethod = CreateContentType.NodeIdArray;
            // The node list comes from the query string and is empty when NodeID is absent.
            htmlContent.NodeIdArray = RequestString("NodeID", string.Empty);
            htmlContent.CommonCreateHtml();

            ResponseRedirect("CreateHtmlProgress.aspx?workId=" + htmlContent.CreateId);
        }

        private void DeleteHtml(string generalId)
        {
            IList<CommonModelInfo> commonModelList;
            // Fetches the items for the query's NodeID and the given id text, which is either one
            // id or the grid's selection.
            commonModelList = ContentManage.GetCommonModelInfoList(RequestString("NodeID"), generalId);

            // Physical root of the generated pages, e.g. a CreateHtmlPath of "Html" maps "~/Html/"
            // to a folder on disk.
            string htmlDirectory = Server.MapPath("~/" + VirtualPathUtility.AppendTrailingSlash(SiteConfig.SiteOption.CreateHtmlPath));
            NodeInfo nodeInfo;
            foreach (CommonModelInfo contentEntity in commonModelList)
            {
                // Reset for each item so its file name is appended to the root, not to the
                // previous item's path.
                string htmlPath = htmlDirectory;
                // Only items whose create time is at or after their update time are treated as
                // having a file; the others are left untouched.
                if (contentEntity.CreateTime != null && contentEntity.CreateTime.Value >= contentEntity.UpdateTime)
                {
                    nodeInfo = Nodes.GetCacheNodeById(contentEntity.NodeId);
                    htmlPath = htmlPath + PagePath.ContentHtmlName(contentEntity, nodeInfo, 0);
                    if (FileSystemObject.IsExist(htmlPath, FsoMethod.File))
                    {
                        FileSystemObject.Delete(htmlPath, FsoMethod.File);
                    }
                    // Clearing the create time makes the grid show the item as not generated; this
                    // happens even when the file was already missing.
                    ContentManage.UpdateCreateTime(contentEntity.GeneralId, null);
                }
            }
        }

        protected void BtnCreate_Click(object sender, EventArgs e)
        {
            HtmlContent htmlContent;
            htmlContent = new HtmlContent();
            htmlContent.CreateMethod = CreateContentType.GeneralIdArray;
            htmlContent.NodeIdArray = string.Empty;
            // Generates only the rows checked in the grid, passed on as the text of
            // EgvContents.SelectList.
            htmlContent.ContentGeneralIdArray =EgvContents.SelectList.ToString();
            htmlContent.CommonCreateHtml();
            ResponseRedirect("CreateHtmlProgress.aspx?workId=" + htmlContent.CreateId);
        }
        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            DeleteHtml(EgvContents.SelectList.ToString());
            EgvContents.DataBind();
        }

        protected void DropSelectedIndex_Changed(object sender, EventArgs e)
        {
            HdnListType.Value = DropRescentQuery.SelectedValue;
            // Returns to the first page so the new list doesn't open on a page past its end.
            EgvContents.PageIndex = 0;
        }
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            HdnSearchType.Value = DrpSearchType.SelectedValue;
            // Stored in hidden fields so the search survives later postbacks such as paging.
            HdnSearchKeyword.Value = TxtSearchKeyword.Text;
            EgvContents.DataBind();
        }

        protected void ShowBookmarks(object sender, EventArgs e)
        {
            EliteContentList.Text = "";
            EliteCreated.Text = "";
            EliteUnCreated.Text = "";
            LinkButton select = (LinkButton)sender;
            // The clicked tab's CommandArgument selects the list: 1 is generated, 2 is not
            // generated, and anything else is all content.
            HdnCreated.Value = select.CommandArgument;
            EgvContents.PageIndex = 0;
            string currentCss = "id=\"current\"";

            switch (DataConverter.CLng(HdnCreated.Value))
            {
                case 1:
                    EliteCreated.Text = currentCss;
                    break;
                case 2:
                    EliteUnCreated.Text = currentCss;
                    break;
                default:
                    EliteContentList.Text = currentCss;
                    break;
            }
        }
    }
}
