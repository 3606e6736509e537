/*
 * A dashboard web part that lists content items belonging to the signed-in user in a grid, and
 * shows their total count as the subtitle. Page_Load first works out whether the current admin is
 * a super admin and, if not, which node ids their roles may manage. It then binds the grid, so
 * EgvContent_RowDataBound runs for each row with that state already set. Each row gets a node
 * link, a status label, a shortened title link and a modify link. For admins who are not super
 * admins, the modify link is disabled unless the row's node path matches the allowed node ids. The
 * per-user settings can be edited through one ContentEditorPart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.AccessManage;

namespace DradeZo.SiteFactory.WebSite.Controls.WebPart
{
    public class MyInformation : BaseWebPart,IWebEditable,IWebPartPermissibility
    {
        protected int m_PageSize = 10;
        protected int m_NodeId;
        protected int m_ListType;
        /// <summary>
        /// The default of 100 matches the Status=100 filter in the title link that Page_Load
        /// builds.
        /// </summary>
        protected int m_Status = 100;
        protected string m_OperateCode;
        private string m_arrNodeIdManage = "";
        /// <summary>
        /// Caches node lookups by node id across the rows of one request. Nodes whose lookup is
        /// IsNull are never added, so they are looked up again on every row.
        /// </summary>
        protected Dictionary<int, NodeInfo> m_NodeInfoDictionary = new Dictionary<int, NodeInfo>();
        private bool m_Administrator;
        protected ExtendedGridView EgvContent;

        protected void Page_Load(object sender, EventArgs e)
        {
            // This must run before DataBind below, because RowDataBound reads m_Administrator and
            // m_arrNodeIdManage while the grid binds.
            m_Administrator = PEContext.Current.Admin.IsSuperAdmin;
            if (!m_Administrator)
            {
                m_arrNodeIdManage = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, Enumerations.OperateCode.ContentManage);
            }

            if (string.IsNullOrEmpty(Title))
            {
                Title = GetGlobalDynamicPage("Controls_WebPart_Content_Title");
            }
            
            // The list and the count below take the same user, node, sort type (cast from
            // m_ListType), status and empty final argument, so the subtitle count describes the
            // same filtered set that the grid lists.
            EgvContent.DataSource = ContentManage.GetCommonModelInfoListByUserName(0, m_PageSize, PEContext.Current.User.UserName, m_NodeId, (ContentSortType)m_ListType, m_Status, "");
            EgvContent.DataBind();

            int count = 0;
            count = ContentManage.GetTotalOfCommonModelInfoByUserName(PEContext.Current.User.UserName, m_NodeId, (ContentSortType)m_ListType, m_Status, "");
            // The localized text holds a {$count} placeholder; a total of 37, for example,
            // replaces it with "37".
            Subtitle = GetGlobalDynamicPage("Controls_WebPart_Count").Replace("{$count}", count.ToString());
            TitleUrl = BasePath + SiteConfig.SiteOption.ManageDir + "/Contents/ContentManage.aspx?Status=100";
        }

       [ WebBrowsable,
        WebDisplayName("显示项目数"),
        Personalizable(PersonalizationScope.User),
         WebDescription("显示项目数")]
        public int PageSize
        {
            get { return m_PageSize; }
            set { m_PageSize = value; }
        }

        [Personalizable(PersonalizationScope.User)]
        public int NodeId
        {
            get { return m_NodeId; }
            set { m_NodeId = value; }
        }

        [Personalizable(PersonalizationScope.User)]
        public int ListType
        {
            get { return m_ListType; }
            set { m_ListType = value; }
        }

        [Personalizable(PersonalizationScope.User)]
        public int Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        [Personalizable(PersonalizationScope.User)]
        public string OperateCode
        {
            get { return m_OperateCode; }
            set { m_OperateCode = value; }
        }

        #region IWebEditable 成员
        /**//// <summary>
        /// 生成EditPart列表
        /// </summary>
        /// <returns></returns>
        public EditorPartCollection CreateEditorParts()
        {
            ArrayList alEditorParts = new ArrayList();
            //生成EditPart列表
            ContentEditorPart cp = new ContentEditorPart();
            // The editor part's ID is derived from this web part's ID, so each web part instance
            // on a page gets a distinct one.
            cp.ID = this.ID + "_editorPart1";
            alEditorParts.Add(cp);

            return new EditorPartCollection(alEditorParts);

        }

        public object WebBrowsableObject
        {
            // Returning this makes editor parts read and write this web part's personalizable
            // properties.
            get { return this; }
        }

        #endregion

        protected void EgvContent_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows are skipped; only data rows carry a CommonModelInfo.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                CommonModelInfo commonModelInfo = (CommonModelInfo)e.Row.DataItem;

                int nodeId = commonModelInfo.NodeId;
                string nodeName = "";
                if (m_NodeInfoDictionary.ContainsKey(commonModelInfo.NodeId))
                {
                    nodeName = m_NodeInfoDictionary[commonModelInfo.NodeId].NodeName;
                }
                else
                {
                    NodeInfo nodeInfo = Nodes.GetCacheNodeById(commonModelInfo.NodeId);
                    if (!nodeInfo.IsNull)
                    {
                        nodeName = nodeInfo.NodeName;
                        m_NodeInfoDictionary.Add(commonModelInfo.NodeId, nodeInfo);
                    }
                }
                // These FindControl calls depend on the grid template defining controls with
                // exactly these IDs.
                HyperLink nodeLink = e.Row.FindControl("LnkNodeLink") as HyperLink;
                nodeLink.Text = nodeName;
                // The node name is URL-encoded because it is user-visible text placed in a query
                // string.
                nodeLink.NavigateUrl = BasePath + SiteConfig.SiteOption.ManageDir + "/Contents/ContentManage.aspx?NodeID=" + commonModelInfo.NodeId + "&NodeName=" +Server.UrlEncode(nodeName);

                Label labuser = e.Row.FindControl("LabStatus") as Label;
                labuser.Text = Bll.Contents.Status.GetStatusNameByStatusCode(commonModelInfo.Status);

                HyperLink lnktitle = (HyperLink)e.Row.FindControl("HypTitle");
                lnktitle.ToolTip = commonModelInfo.Title;
                // The full title goes in the tooltip, and the visible text is cut by
                // StringHelper.SubString with 25 and "...".
                lnktitle.Text = StringHelper.SubString(commonModelInfo.Title, 25, "...");
                // This javascript string is left open here; each branch below appends its query
                // and then the closing quote and parenthesis.
                string tempUrl = "javascript:OpenLink(\"Contents/NodeTree.aspx\",\"Contents/ContentView.aspx?";
                if (commonModelInfo.ModelTypes == ModelType.Eshop)
                {
                    lnktitle.NavigateUrl = tempUrl + "IsEschop=true&GeneralID=" + commonModelInfo.GeneralId + "\")";
                }
                else
                    lnktitle.NavigateUrl = tempUrl + "GeneralID=" + commonModelInfo.GeneralId + "\")";

               
                HyperLink LnkModify = (HyperLink)e.Row.FindControl("ContentModify");
                LnkModify.Text = GetGlobalDynamicPage("Controls_WebPart_Content_Modify");
                // Shop items go to the product editor, and everything else goes to the generic
                // content editor; both pass node, general and model ids.
                if (commonModelInfo.ModelTypes == ModelType.Eshop)
                {
                    LnkModify.NavigateUrl = BasePath + SiteConfig.SiteOption.ManageDir + "/Shop/Product.aspx?Action=Modify&NodeID=" + commonModelInfo.NodeId + "&GeneralID=" + commonModelInfo.GeneralId + "&ModelID=" + commonModelInfo.ModelId;
                }
                else
                {
                    LnkModify.NavigateUrl = BasePath + SiteConfig.SiteOption.ManageDir + "/Contents/Content.aspx?Action=Modify&NodeID=" + commonModelInfo.NodeId + "&GeneralID=" + commonModelInfo.GeneralId + "&ModelID=" + commonModelInfo.ModelId;
                }

                if (!m_Administrator)
                {
                    string tmpNodeIDsPath = nodeId.ToString();

                    // The new NodeInfo is always replaced by one of the two branches below.
                    NodeInfo node = new NodeInfo();
                    if (m_NodeInfoDictionary.ContainsKey(commonModelInfo.NodeId))
                    {
                        node = m_NodeInfoDictionary[commonModelInfo.NodeId];
                    }
                    else
                    {
                        // A node fetched here is not added to the cache, since the first lookup
                        // above already added any node that was found.
                        node = Nodes.GetCacheNodeById(nodeId);
                    }

                    // The node's own id is followed by its ParentPath when it has a parent. For
                    // example, node 12 with ParentPath "3,7" gives "12,3,7", so a permission on an
                    // ancestor node can also match.
                    if (node.ParentId > 0) tmpNodeIDsPath += ("," + node.ParentPath);
                    if (!StringHelper.FoundCharInArr(tmpNodeIDsPath, m_arrNodeIdManage))
                    {
                        // Only the link is disabled; the row stays visible, so these users can
                        // still view items they cannot modify.
                        LnkModify.Enabled = false;
                    }
                }
            }
        }
    }
}
