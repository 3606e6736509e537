/*
 * Admin page that lists shop products and generates or deletes their static HTML pages, with
 * generation handed to an HtmlContent job whose progress is shown on CreateHtmlProgress.aspx.
 * Page_Load works out whether the admin is a super admin and, if not, which node ids their roles
 * may handle. RowDataBound and the button handlers use that result to disable generate, view and
 * delete actions the admin may not use. RowDataBound also caches node lookups in
 * m_NodeNameDictionary for the current request. The hidden fields HdnCreated, HdnListType,
 * HdnSearchType and HdnSearchKeyword hold the tab, list mode and search criteria across postbacks.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.StaticHtml;

using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductHtml : AdminPage
    {

        // 管理员权限
        private bool m_Administrator;
        /// <summary>
        /// Node id list granted by the admin's roles for the HTML-handling operation; it stays
        /// empty for super admins, who skip every check against it.
        /// </summary>
        private string m_arrContentNodeIdManage = "";

        #region 页面引发事件

        protected void Page_Load(object sender, EventArgs e)
        {
            #region 权限验证

            if (PEContext.Current.Admin.IsSuperAdmin)
            {
                m_Administrator = true; // 超级管理员权限
            }
            else
            {
                // Runs on every request, postbacks included, because RowDataBound needs the node
                // list whenever the grid binds, not only on first load.
                m_arrContentNodeIdManage = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, Enumerations.OperateCode.SYS_HTML_HANDLE);
            }
            if (!IsPostBack)
            {
                // NodeID from the query string selects the node being browsed; 0 or less means no
                // node, which both skips the breadcrumb and changes the permission check below.
                int iNodeId = RequestInt32("NodeID");
                if (iNodeId > 0)
                {
                    SmpNavigator.AdditionalNode = Nodes.ShowNodeNavigation(iNodeId, "ProductHtml.aspx");
                }
                // 非管理员权限验证
                if (!m_Administrator)
                {
                    bool hasPermission = false;

                    if (iNodeId > 0)
                    {
                        // Builds the id list to test against the role's node ids: the node's own
                        // id, followed by its ParentPath when it has a parent, e.g. node 12
                        // becomes "12," + ParentPath.
                        string sTitle = iNodeId.ToString();
                        NodeInfo node = Nodes.GetCacheNodeById(iNodeId);
                        if (node.IsNull)
                            WriteErrMsg("当前栏目不存在，可能被删除了请返回！");
                        if (node.ParentId > 0)
                            sTitle += "," + node.ParentPath;

                        // Only a match found by StringHelper.FoundCharInArr between the role's
                        // node ids and this list grants permission to handle HTML for the node.
                        if (StringHelper.FoundCharInArr(m_arrContentNodeIdManage, sTitle))
                        {
                            hasPermission = true;
                        }
                    }
                    else
                    {
                        // With no node selected, permission is asked for with node id -1 instead
                        // of matching a specific node.
                        hasPermission = RolePermissions.AccessCheckNodePermission(Enumerations.OperateCode.SYS_HTML_HANDLE, -1);
                    }
                    // 无权限进行栏目操作
                    if (!hasPermission)
                    {
                        // Without permission the three bulk buttons are disabled on first load;
                        // per-row links are handled separately in RowDataBound.
                        BtnCreateAll.Enabled = false;
                        BtnCreate.Enabled = false; //批量生成、删除
                        BtnDelete.Enabled = false;
                    }
                }
            }
            #endregion
          
            // HdnCreated holds the selected tab (0 all, 1 generated, 2 not generated, as set in
            // ShowBookmarks); 0 marks the all-content tab as current.
            if (DataConverter.CLng(HdnCreated.Value) == 0)
            {
                EliteContentList.Text = ("id=\"current\"");
            }
        }
        #endregion

        #region GridView控件自定义事件

        /// <summary>
        /// 栏目绑定数据
        /// </summary>
        protected void EgvContents_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The new instance is replaced at once by the row's bound item; only the cast
                // result is used.
                var commonModelInfo = new CommonModelInfo();
                commonModelInfo = (CommonModelInfo)e.Row.DataItem;
                // currentNodeId starts as the node being browsed, so rows of that node get no node
                // link; rows from other nodes switch it to their own node.
                int currentNodeId = DataConverter.CLng(RequestInt32("NodeID"));

                string sNodeName = "";
                // Stays as this placeholder unless a lookup below replaces it; the permission
                // section reloads it when IsNull is true.
                var nodeInfo = new NodeInfo(true);
                if (commonModelInfo.NodeId != currentNodeId)
                {
                    currentNodeId = commonModelInfo.NodeId;
                    // The per-request cache avoids a node lookup for every row of the same node; a
                    // node is added only after a lookup returns it.
                    if (m_NodeNameDictionary.ContainsKey(commonModelInfo.NodeId))
                    {
                        nodeInfo = m_NodeNameDictionary[commonModelInfo.NodeId];
                        sNodeName = nodeInfo.NodeName;
                    }
                    else
                    {
                        nodeInfo = Nodes.GetCacheNodeById(commonModelInfo.NodeId);
                        if (nodeInfo != null)
                        {
                            sNodeName = nodeInfo.NodeName;
                            m_NodeNameDictionary.Add(commonModelInfo.NodeId, nodeInfo);
                        }
                    }
                    // The bracketed node link reloads this page filtered to that node, with the
                    // name URL-encoded for the query string.
                    var lnkNodeLink = e.Row.FindControl("LnkNodeLink") as HyperLink;
                    lnkNodeLink.Text = "[" + sNodeName + "]";
                    lnkNodeLink.NavigateUrl = "ProductHtml.aspx?NodeID=" + commonModelInfo.NodeId + "&NodeName=" + Server.UrlEncode(sNodeName);
                }

                #region 信息标题显示

                var lnkTitle = e.Row.FindControl("LnkTitle") as HyperLink;
                 // Titles longer than 20 characters are cut: a 25-character title shows its first
                 // 20 characters plus "..".
                 lnkTitle.Text = (commonModelInfo.Title.Length <= 20)
                                    ? commonModelInfo.Title
                                    : commonModelInfo.Title.Substring(0, 20) + "..";
                // 内容标题固定长度
                lnkTitle.NavigateUrl = ("ProductView.aspx?GeneralID=" + commonModelInfo.GeneralId);

                #endregion

                #region 获取信息标题前的小文件图标

                var imgItemIcon = e.Row.FindControl("ImgItemIcon") as Image;
                // The model's icon file falls back to Product.gif when the model defines none.
                string sItemIcon = ModelManager.GetCacheModelById(commonModelInfo.ModelId).ItemIcon;
                if (string.IsNullOrEmpty(sItemIcon))
                    sItemIcon = "Product.gif";
                imgItemIcon.ImageUrl = "~/Images/ModelIcon/" + sItemIcon;

                #endregion

                // 转向连接未开启将隐藏
                if (commonModelInfo.LinkType == 0)
                {
                    // LinkType 0 hides the redirect-link placeholder for this row.
                    e.Row.FindControl("PlhLink").Visible = false;
                }

                #region 判断是否已经生成栏目
                var isCreateHtml = e.Row.FindControl("LblIsCreateHtml") as Label;
                HyperLink lnkHtmlView = ((HyperLink)e.Row.FindControl("LnkHtmlView"));
                // Treated as not generated when there is no create time or the content was updated
                // at or after the last generation; viewing and deleting HTML are then disabled.
                if (commonModelInfo.CreateTime == null || commonModelInfo.CreateTime.Value <= commonModelInfo.UpdateTime)
                {
                    isCreateHtml.Text = ("<span style=\"color:Red\"><b>×</b></span>");
                    lnkHtmlView.Enabled = false;
                    ((LinkButton)e.Row.FindControl("LnkDeleteHtml")).Enabled = false;
                }
                else
                {
                    // The node is needed here to build the URL of the generated page, so the same
                    // cache is used.
                    if (m_NodeNameDictionary.ContainsKey(commonModelInfo.NodeId))
                    {
                        nodeInfo = m_NodeNameDictionary[commonModelInfo.NodeId];
                    }
                    else
                    {
                        nodeInfo = Nodes.GetCacheNodeById(commonModelInfo.NodeId); if (!nodeInfo.IsNull)
                        {
                            sNodeName = nodeInfo.NodeName;
                            m_NodeNameDictionary.Add(commonModelInfo.NodeId, nodeInfo);
                        }
                    }
                    isCreateHtml.Text = ("<b>√</b>");
                    // The view link points at the generated page's URL as built by PagePath for
                    // this content and node.
                    lnkHtmlView.NavigateUrl = PagePath.ContentHyperlinkPageName(commonModelInfo, nodeInfo,"0");
                }

                #endregion

                #region 验证是否有此栏目的权限

                if (!m_Administrator)
                {
                    // Same node-plus-ParentPath id list as in Page_Load, built for the row's node
                    // so each row is checked on its own.
                    string sTitle = currentNodeId.ToString();
                    if (nodeInfo.IsNull)
                        nodeInfo = Nodes.GetCacheNodeById(currentNodeId);
                    if (nodeInfo.ParentId > 0)
                        sTitle += "," + nodeInfo.ParentPath;
                    
                    // When the check fails, generate, view and delete are all disabled for this
                    // row only.
                    if (!StringHelper.FoundCharInArr(sTitle,m_arrContentNodeIdManage))
                    {
                        ((LinkButton) e.Row.FindControl("LnkCreateHtml")).Enabled = false;
                        lnkHtmlView.Enabled = false;
                        ((LinkButton) e.Row.FindControl("LnkDeleteHtml")).Enabled = false;
                    }
                }
                #endregion
            }
        }

        // 生成、删除按钮的：命令名和参数的获取
        protected void EgvContents_RowCommand(object sender, CommandEventArgs e)
        {
            // The command argument is the row's general id; CreateHtml passes it on as a one-item
            // id list, DeleteHtml as a number converted back to text.
            int id = DataConverter.CLng(e.CommandArgument.ToString());
            HtmlContent htmlContentEngine;
            switch (e.CommandName)
            {
                case "CreateHtml": // 生成HTML
                    htmlContentEngine = new HtmlContent();
                    htmlContentEngine.CreateMethod = Enumerations.CreateContentType.ContentSelect;
                    htmlContentEngine.NodeIdArray = string.Empty;
                    // ContentSelect with an empty node list generates only the ids given here.
                    htmlContentEngine.ContentGeneralIdArray = e.CommandArgument.ToString();
                    htmlContentEngine.CommonCreateHtml();
                    // The job's CreateId lets the progress page follow this generation run.
                    ResponseRedirect("CreateHtmlProgress.aspx?workId=" + htmlContentEngine.CreateId);
                    break;
                case "DeleteHtml": // 删除生成的HTML
                    DeleteHtml(id.ToString());
                    // Rebinding refreshes the generated mark and link states after the files are
                    // removed.
                    EgvContents.DataBind();
                    break;
            }
        }
        #endregion
        #region 生成静态HTML的相关方法

        /// <summary>
        /// 生成当前栏目下的所有商品
        /// </summary>
        protected void BtnCreateAll_Click(object sender, EventArgs e)
        {
            var htmlContentEngine = new HtmlContent();
            htmlContentEngine.CreateMethod = Enumerations.CreateContentType.CreateALLContentOfNodeId;
            // The NodeID query value becomes the node list, so the whole node is generated; it is
            // empty when no node is selected.
            htmlContentEngine.NodeIdArray = RequestString("NodeID", string.Empty);
            htmlContentEngine.CommonCreateHtml();
            ResponseRedirect("CreateHtmlProgress.aspx?workId=" + htmlContentEngine.CreateId);
        }

        #endregion

        #region HTML管理 - 删除HTML
        private void DeleteHtml(string generalId)
        {
            // Loads the records for the given general ids within the NodeID query value; a comma
            // list from the grid selection is passed through unchanged.
            IList<CommonModelInfo> models = ContentManage.GetCommonModelInfoList(RequestString("NodeID"), generalId);
            // Physical root of the static output, with a trailing slash added so file names append
            // directly; e.g. CreateHtmlPath "Html" maps "~/Html/".
            string pPath = Server.MapPath("~/" + VirtualPathUtility.AppendTrailingSlash(SiteConfig.SiteOption.CreateHtmlPath));
            foreach (CommonModelInfo cmInfo in models)
            {
                var m_strFilePath = pPath;
                // Only records whose create time is at or after their update time are touched;
                // others are left as they are.
                if (cmInfo.CreateTime != null && cmInfo.CreateTime.Value >= cmInfo.UpdateTime)
                {
                    NodeInfo md = Nodes.GetCacheNodeById(cmInfo.NodeId);

                    // The relative file name comes from PagePath for this content and its node,
                    // with 0 as the last argument.
                    m_strFilePath += PagePath.ContentHtmlName(cmInfo, md, 0);
                    //删除相应的静态发布的文件 

                    if (FileSystemObject.IsExist(m_strFilePath, FsoMethod.File))
                        FileSystemObject.Delete(m_strFilePath, FsoMethod.File);

                    // Clearing the create time makes the grid show the record as not generated.
                    ContentManage.UpdateCreateTime(cmInfo.GeneralId, null); //清空生成时间

                }

            }
        }
        #endregion
        #region HTML管理 - 按钮事件
        protected void BtnCreate_Click(object sender, EventArgs e)
        {
            var htmlContentEngine = new HtmlContent();
            htmlContentEngine.CreateMethod = Enumerations.CreateContentType.ContentSelect;
            htmlContentEngine.NodeIdArray = string.Empty;
            // The grid's selected row ids, as text, become the list of contents to generate.
            htmlContentEngine.ContentGeneralIdArray = EgvContents.SelectList.ToString();
            htmlContentEngine.CommonCreateHtml();
            ResponseRedirect("CreateHtmlProgress.aspx?workId=" + htmlContentEngine.CreateId);
        }
        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            // Deletes the HTML for all selected rows, then rebinds so their status updates.
            DeleteHtml(EgvContents.SelectList.ToString());
            EgvContents.DataBind();
        }
        #endregion

        #region 搜索相关方法
        /// <summary>
        /// 搜索模式行改变
        /// </summary>
        protected void DropSelectedIndex_Changed(object sender, EventArgs e)
        {
            HdnListType.Value = DropRescentQuery.SelectedValue;
            // Resetting to the first page keeps the grid from staying on a page index past the end
            // of the new result set.
            EgvContents.PageIndex = 0;
        }
        /// <summary>
        /// 搜索
        /// </summary>
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            // Copies the search type and keyword into hidden fields so the criteria persist across
            // later postbacks before rebinding.
            HdnSearchType.Value = DrpSearchType.SelectedValue;
            HdnSearchKeyword.Value = TxtSearchKeyword.Text;
            //重新绑定数据
            EgvContents.DataBind();
        }
        #endregion
        /// <summary>
        /// 栏目缓存
        /// </summary>
        protected Dictionary<int, NodeInfo> m_NodeNameDictionary = new Dictionary<int, NodeInfo>();

        /// <summary>
        /// 书签相关
        /// </summary>
        protected void ShowBookmarks(object sender, EventArgs e)
        {
            // All three tab markers are cleared first so exactly one is marked current below.
            EliteContentList.Text = ("");
            EliteCreated.Text = ("");
            EliteUnCreated.Text = ("");
            var btn = (LinkButton)sender;
            // The clicked tab's CommandArgument is stored in HdnCreated, which Page_Load reads on
            // later requests.
            HdnCreated.Value = btn.CommandArgument;
            EgvContents.PageIndex = 0;

            string status = "id=\"current\"";
            // 1 marks the generated tab, 2 the not-generated tab; any other value, including
            // non-numeric, marks the all-content tab.
            switch (DataConverter.CLng(HdnCreated.Value))
            {
                case 1:
                    EliteCreated.Text = status;
                    break;
                case 2:
                    EliteUnCreated.Text=status;
                    break;
                default:
                    EliteContentList.Text = status;
                    break;
            }
        }
    }
}
