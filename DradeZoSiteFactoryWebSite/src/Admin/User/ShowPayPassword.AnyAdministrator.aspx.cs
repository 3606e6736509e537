/*
 * Shows one administrator's rights as a read-only page: which menu modules they can reach, and
 * which rights they hold per section and per topic. Page_Load picks the target administrator from
 * the AdminName query value, or uses the signed-in one. PageLoad then reads the main-menu XML,
 * fetches all sections, all topics and that administrator's role permission records, binds a
 * four-level nest of repeaters to the menu tree, and builds two HTML grids as strings. Each grid
 * is built in a fixed order: the header pass records which column groups exist in an order string,
 * the "all" row sets flags for rights granted on id -1, and the per-item rows read both. This
 * keeps cells aligned with headers and stops blanket rights from being ticked again on every row.
 * Every visibility decision goes through CheckPermission, which uses the operateCode attributes
 * from the menu file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Xml;
using System.IO;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.ExtendedControls;
using AjaxControlToolkit;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Contents;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Model.AccessManage;
using System.Web.UI.HtmlControls;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    /// <summary>
    /// Its fields are filled during the first, non-postback request only; on postback Page_Load
    /// does nothing, and none of the grids or repeaters are rebuilt.
    /// </summary>
    public class ShowPayPassword : AdminPage
    {
        #region 变量

        /// <summary>
        /// Main-menu configuration loaded in PageLoad; the repeater handlers and both grid builders
        /// query it, so it has to be loaded before RptQuickLinks is bound or ShowNodes runs.
        /// </summary>
        private XmlDocument xmlDoc;
        /// <summary>
        /// All sections, and the target administrator's permission records per section; a record
        /// whose NodeId is -1 stands for a right on every section at once.
        /// </summary>
        private IList<NodeInfo> iListNodeInfo;
        private IList<RoleNodePermissionsInfo> roleNodePermissionsList;
        /// <summary>
        /// Same pair for topics; a record whose SpecialId is -1 stands for a right on every topic.
        /// </summary>
        private IList<SpecialInfo> iListSpecialInfo;
        private IList<RoleSpecialPermissionsInfo> roleSpecialPermissionsInfo;

        //所有栏目权限
        private bool isNodePreviewAll;
        /// <summary>
        /// With isNodePreviewAll above, these flags are set by SetContentAll when an id -1 record
        /// grants the matching content right. SetContent then leaves that column empty on each
        /// section row, so a blanket right is ticked only once, in the "所有栏目" row.
        /// </summary>
        private bool isNodeInputAll;
        private bool isNodeCheckAll;
        private bool isNodeManageAll;

        /// <summary>
        /// Topic counterparts of the content flags, set by SetContentSpecialAll and read by
        /// SetContentSpecial.
        /// </summary>
        private bool isSpecialInputAll;
        private bool isSpecialManageAll;

        /// <summary>
        /// Comment-right counterparts of the content flags, set and read by the same two methods.
        /// </summary>
        private bool isChkNodeCommentReplyAll;
        private bool isChkNodeCommentCheckAll;
        private bool isChkNodeCommentManageAll;

        //商品
        private bool isNodeShopPreviewAll;
        /// <summary>
        /// With isNodeShopPreviewAll above, the product counterparts. They are set from the same
        /// 栏目内容 codes as the content group, so one id -1 record can set a flag in both groups.
        /// </summary>
        private bool isNodeShopInputAll;
        private bool isNodeShopCheckAll;
        private bool isNodeShopManageAll;

        /// <summary>
        /// Product-topic counterparts, set from the same 专题内容 codes as the plain topic flags.
        /// </summary>
        private bool isSpecialInputShopAll;
        private bool isSpecialManageShopAll;

        /// <summary>
        /// Section-setting counterparts, set from the 栏目设置 codes.
        /// </summary>
        private bool isCurrentNodesManageAll;
        private bool isChildNodesManageAll;

        /// <summary>
        /// Tick markup placed in a granted cell. SetLabelTd appends it without encoding, so it
        /// renders as HTML rather than as literal text.
        /// </summary>
        private const string cellText = "<span style='color:Red'><b>√</b></span>";

        /// <summary>
        /// Comma-separated operate codes of the column groups, in the order their headers were
        /// written, e.g. "CategoryInfoManage,CommentManage". Body rows walk this string, so their
        /// cells line up with the header. It stays empty until a header pass meets a recognised,
        /// permitted code.
        /// </summary>
        private string showNodeOrder = string.Empty;
        private string showSpecialOrder = string.Empty;

        /// <summary>
        /// AdminName query value read on the first request. When empty, the signed-in administrator
        /// is shown, and CheckPermission uses that to choose between its two AccessCheck overloads.
        /// </summary>
        private string adminNames;

        protected ExtendedSiteMapPath SmpNavigator;
        protected Panel PanelShowDetails;
        protected Repeater RptQuickLinks;
        protected Panel PanelShow;
        protected ExtendedLabel LblNode;
        protected ExtendedLabel LblSpecial;

        #endregion

        /// <summary>
        /// Only the first request loads data. With no AdminName, a super administrator gets
        /// PanelShowDetails hidden and nothing is loaded; any other administrator sees their own
        /// rights. With an AdminName, that administrator's rights are shown. In both loaded cases
        /// PanelShow is hidden.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                adminNames = RequestString("AdminName");

                if (string.IsNullOrEmpty(adminNames))
                {
                    if(PEContext.Current.Admin.IsSuperAdmin)
                    {
                        PanelShowDetails.Visible = false;
                        return;
                    }

                    PanelShow.Visible = false;

                    // The signed-in name drives the permission-record queries, while adminNames
                    // stays empty, so CheckPermission asks AccessCheck about the signed-in
                    // administrator without passing a name.
                    PageLoad(PEContext.Current.Admin.AdminName);
                }
                else
                {
                    PanelShow.Visible = false;
                    // adminNames is already set here, so every later CheckPermission call checks
                    // rights for this named administrator rather than for the viewer.
                    PageLoad(adminNames);
                }
            }
        }

        /// <summary>
        /// Loads the data, then binds the data-bound parts. The XML has to be loaded first because
        /// the repeater handlers and both grids query it. The four lists have to be filled before
        /// ShowNodes and ShowSpecial, which read them row by row.
        /// </summary>
        private void PageLoad(string adminName)
        {
            xmlDoc = new XmlDocument();


            string filePath;
            HttpContext context = HttpContext.Current;
            // When no HTTP context is available, the menu path is resolved against the
            // application's base directory instead of through Server.MapPath.
            if (context != null)
            {
                filePath = context.Server.MapPath("~/" + SiteConfig.MainMenuFilepath);
            }
            else
            {
                filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SiteConfig.MainMenuFilepath);
            }


            // Only malformed XML is caught and reported through WriteErrMsg. A missing or
            // unreadable file raises other exception types, which are not caught here.
            try
            {
                xmlDoc.Load(filePath);
            }
            catch (XmlException ex)
            {
                WriteErrMsg("MainMenu.xml配置文件不符合XML规范，具体错误信息：" + ex.Message);
            }

            // Each pair is a full list plus that administrator's records; the grids join them by
            // NodeId or SpecialId in nested loops.
            iListNodeInfo = Nodes.GetNodesList();
            roleNodePermissionsList = RolePermissions.GetAllNodePermissionsByAdminName(adminName);

            iListSpecialInfo = Special.GetSpecialList();
            roleSpecialPermissionsInfo = RolePermissions.GetSpecialPermssionByAdminName(adminName);

            // Each channelMenu element becomes one item of the outer repeater. Binding it fires
            // RptQuickLinks_ItemDataBound per channel, which binds the next level down, and so on
            // through four repeaters.
            RptQuickLinks.DataSource = xmlDoc.SelectNodes("/menu/channelMenu");
            RptQuickLinks.DataBind();

            // The two grids use separate order strings and separate flag sets, so neither depends
            // on the other having run.
            ShowNodes();
            ShowSpecial();
        }

        /// <summary>
        /// 检查相应权限
        /// </summary>
        private bool CheckPermission(string operateCode, string showOnForm)
        {
            // A menu entry marked ShowOnForm "false" is never shown. The grid methods pass ""
            // here, so for them only the code matters.
            if (showOnForm == "false")
                return false;
            // "None", an empty string and any text that is not an OperateCode member name all give
            // false. Enum.IsDefined matches names case-sensitively, so "categoryinfomanage" is
            // rejected.
            if (operateCode == "None" || !Enum.IsDefined(typeof(OperateCode), operateCode))
                return false;

            // Parsing cannot fail here, because the name was just confirmed as a member. The check
            // then runs for the signed-in administrator when no AdminName was given, and for the
            // named administrator otherwise.
            OperateCode permissionCode = (OperateCode)Enum.Parse(typeof(OperateCode), operateCode);
            if (string.IsNullOrEmpty(adminNames))
            {
                return RolePermissions.AccessCheck(permissionCode);
            }
            else
            {
                return RolePermissions.AccessCheck(permissionCode, adminNames);
            }

        }

        /// <summary>
        /// Returns "" when the node is null or lacks the attribute. Fed to CheckPermission, ""
        /// fails the IsDefined test, so a menu entry without operateCode is never shown.
        /// </summary>
        private string GetAttributeValue(XmlNode xmlNode, string attributeName)
        {
            string val = "";
            if (xmlNode != null)
            {
                XmlAttribute attribute = xmlNode.Attributes[attributeName];
                if (attribute != null)
                    val = attribute.Value;
            }
            return val;
        }


        /// <summary>
        /// Each channel item starts hidden and is shown only when its operateCode is permitted. Its
        /// title and id attributes are read directly, so a permitted channelMenu needs both.
        /// </summary>
        protected void RptQuickLinks_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                XmlNode node = (XmlNode)e.Item.DataItem;
                e.Item.Visible = false;
                if (node != null && CheckPermission(GetAttributeValue(node, "operateCode"), GetAttributeValue(node, "ShowOnForm")))
                {
                    e.Item.Visible = true;
                    Literal LitModuleDescription = e.Item.FindControl("LitModuleDescription") as Literal;
                    LitModuleDescription.Text = node.Attributes["title"].Value;

                    //绑定主栏目
                    Repeater rptMainLink = (Repeater)e.Item.FindControl("RptQuickMainLink");
                    // The handler is attached before DataBind so that it fires for this binding of
                    // the nested repeater.
                    rptMainLink.ItemDataBound += new RepeaterItemEventHandler(RptQuickMainLink_ItemDataBound);
                    // Selects the mainMenu children of every channelMenu whose id equals this
                    // channel's id, building the XPath from the attribute value.
                    rptMainLink.DataSource = xmlDoc.SelectNodes("/menu/channelMenu[@id='" + node.Attributes["id"].Value + "']/mainMenu");
                    rptMainLink.DataBind();
                }
            }
        }

        /// <summary>
        /// Binds one mainMenu item. If it has subMenu entries, they feed the next repeater. If it
        /// has none, the item renders a single list entry from its own title.
        /// </summary>
        protected void RptQuickMainLink_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                XmlNode node = (XmlNode)e.Item.DataItem;
                //绑定子栏目
                Repeater RptQuickLink = (Repeater)e.Item.FindControl("RptQuickLink");
                RptQuickLink.ItemDataBound += new RepeaterItemEventHandler(RptQuickLink_ItemDataBound);
                // The leading "/" makes this query start at the document root rather than at node,
                // so it collects subMenu under every mainMenu that carries this id, across all
                // channels.
                XmlNodeList SubMenuLinks = node.SelectNodes("/menu/channelMenu/mainMenu[@id='" + node.Attributes["id"].Value + "']/subMenu");

                // The item stays visible only when permitted. Only then are the sub-menus bound,
                // so an unpermitted main menu hides its whole branch.
                if (SubMenuLinks.Count > 0)
                {
                    e.Item.Visible = false;

                    if (node != null && CheckPermission(GetAttributeValue(node, "operateCode"), GetAttributeValue(node, "ShowOnForm")))
                    {
                        e.Item.Visible = true;
                        RptQuickLink.DataSource = SubMenuLinks;
                        RptQuickLink.DataBind();
                    }
                }
                else
                {
                    //如果没有子栏目
                    PlaceHolder PlhQuickLink = (PlaceHolder)e.Item.FindControl("PlhQuickLink");
                    // The placeholder is made visible even when the item itself ends up hidden;
                    // hiding the item hides the placeholder with it.
                    PlhQuickLink.Visible = true;

                    e.Item.Visible = false;
                    if (node != null && CheckPermission(GetAttributeValue(node, "operateCode"), GetAttributeValue(node, "ShowOnForm")))
                    {
                        e.Item.Visible = true;
                        string liID = node.Attributes["id"].Value;
                        Literal LitQuickLink = (Literal)e.Item.FindControl("LitQuickLink");
                        // Writes an <li> whose id and text come straight from the menu node's id
                        // and title attributes.
                        LitQuickLink.Text = "<li id=\"" + liID + "\">" + node.Attributes["title"].Value + "</li>";
                    }
                }
            }
        }

        /// <summary>
        /// Binds one subMenu item. Its header shows the owning main menu's title, and each item
        /// either binds its Purview children or shows its own title.
        /// </summary>
        protected void RptQuickLink_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if(e.Item.ItemType == ListItemType.Header)
            {
                Literal LitMainLink = e.Item.FindControl("LitMainLink") as Literal;
                // e.Item.Parent is the nested Repeater and its Parent is the enclosing
                // RepeaterItem. That item's DataItem is still the mainMenu node, because this
                // binding runs inside the outer item's ItemDataBound.
                RepeaterItem parentItem = (RepeaterItem)e.Item.Parent.Parent;
                LitMainLink.Text = (parentItem.DataItem as XmlNode).Attributes["title"].Value;
            }

            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                XmlNode node = (XmlNode)e.Item.DataItem;
                //绑定子栏目
                Repeater rptLink = (Repeater)e.Item.FindControl("RptLink");
                rptLink.ItemDataBound += new RepeaterItemEventHandler(RptLink_ItemDataBound);
                // As above, the query starts at the root, so it gathers Purview children of every
                // subMenu with this id.
                XmlNodeList Rights = node.SelectNodes("/menu/channelMenu/mainMenu/subMenu[@id='" + node.Attributes["id"].Value + "']/Purview");

                // Hidden by default; the branches below show the item only when its code is
                // permitted.
                e.Item.Visible = false;

                if (Rights.Count > 0)
                {
                    e.Item.Visible = false;

                    if (node != null && CheckPermission(GetAttributeValue(node, "operateCode"), GetAttributeValue(node, "ShowOnForm")))
                    {
                        e.Item.Visible = true;
                        rptLink.DataSource = Rights;
                        rptLink.DataBind();
                    }
                }
                else
                {
                    // An item with no Purview children shows its title in LitLink when permitted,
                    // except the ProductSpecialInfoManage entry, which stays hidden in this
                    // branch.
                    if (node != null && CheckPermission(GetAttributeValue(node, "operateCode"), GetAttributeValue(node, "ShowOnForm")) && node.Attributes["id"].Value != "ProductSpecialInfoManage")
                    {
                        e.Item.Visible = true;

                        Literal LitLink = (Literal)e.Item.FindControl("LitLink");
                        LitLink.Visible = true;
                        LitLink.Text = node.Attributes["title"].Value;
                    }

                }
            }
        }

        /// <summary>
        /// Binds one Purview entry. Its header shows the placeholder and the parent sub-menu's
        /// title, found through the same Parent.Parent route as in RptQuickLink_ItemDataBound.
        /// </summary>
        protected void RptLink_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if(e.Item.ItemType == ListItemType.Header)
            {
                PlaceHolder PlhLink = (PlaceHolder)e.Item.FindControl("PlhLink");
                PlhLink.Visible = true;

                Literal LitLinks = (Literal)e.Item.FindControl("LitLinks");
                LitLinks.Visible = true;
                RepeaterItem parentItem = (RepeaterItem)e.Item.Parent.Parent;
                LitLinks.Text = (parentItem.DataItem as XmlNode).Attributes["title"].Value;
            }

            // Items are not hidden here. A permitted entry other than ProductSpecialInfoManage is
            // marked visible and gets its title written into the Purview literal.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                XmlNode node = (XmlNode)e.Item.DataItem;

                if (node != null && CheckPermission(GetAttributeValue(node, "operateCode"), GetAttributeValue(node, "ShowOnForm")) && node.Attributes["id"].Value != "ProductSpecialInfoManage")
                {
                    e.Item.Visible = true;

                    Literal Purview = (Literal)e.Item.FindControl("Purview");
                    Purview.Text = node.Attributes["title"].Value;
                }
            }
        }

        /// <summary>
        /// Builds the section grid as one HTML string: a header row, a "所有栏目" row for id -1 rights,
        /// then one row per section. If no header group was written, LblNode is left as it was and
        /// the built table is discarded.
        /// </summary>
        private void ShowNodes()
        {
            bool hasNodeShowTitle = false;

            StringBuilder result = new StringBuilder();
            result.Append("<table border='0' cellpadding='5' cellspacing='1' class='border'>");
            result.Append("<tr class='gridtitle' align='center'>");
            result.Append("<td>节点名</td>");

            // Walks every mainMenu and then its subMenu children, in document order. For example,
            // a permitted mainMenu CategoryInfoManage followed by a permitted subMenu
            // CommentManage gives the header 节点名 plus four content cells plus three comment cells,
            // and showNodeOrder becomes "CategoryInfoManage,CommentManage".
            XmlNodeList xmlNodeList = xmlDoc.SelectNodes("/menu/channelMenu/mainMenu");

            string operateCode = string.Empty;
            foreach (XmlNode node in xmlNodeList)
            {
                operateCode = GetAttributeValue(node, "operateCode");

                if (CheckPermission(operateCode, GetAttributeValue(node, "ShowOnForm")))
                {
                    // AppendNodeTitleTD also updates showNodeOrder, which SetContentAll and
                    // SetContent read, so this header pass has to finish before the body rows are
                    // built.
                    if (AppendNodeTitleTD(result, operateCode) && !hasNodeShowTitle)
                    {
                        hasNodeShowTitle = true;
                    }
                }

                XmlNodeList xmlNodeList1 = node.SelectNodes("subMenu");

                foreach (XmlNode xmlNode1 in xmlNodeList1)
                {
                    operateCode = GetAttributeValue(xmlNode1, "operateCode"); ;
                    if (CheckPermission(operateCode, GetAttributeValue(xmlNode1, "ShowOnForm")))
                    {
                        if (AppendNodeTitleTD(result, operateCode) && !hasNodeShowTitle)
                        {
                            hasNodeShowTitle = true;
                        }
                    }
                }
            }

            result.Append("</tr>");
            result.Append("<tr class='tdbg' align='center'>");
            result.Append("<td>所有栏目");
            result.Append("</td>");
            // SetContentAll must run before SetContent, because it sets the *All flags that
            // SetContent uses to suppress per-section ticks.
            SetContentAll(result);
            result.Append("</tr>");

            SetContent(result);

            result.Append("</table>");

            if (hasNodeShowTitle)
            {
                LblNode.Text = result.ToString();
            }
        }

        /// <summary>
        /// Writes the header cells for one of four recognised codes and returns true. Any other
        /// code writes nothing, returns false and leaves showNodeOrder unchanged.
        /// </summary>
        private bool AppendNodeTitleTD(StringBuilder result, string operateCode)
        {
            bool hasNodeShowTitle = false;
            switch (operateCode)
            {
                case "CommentManage":
                    result.Append("<td>评论回复");
                    result.Append("</td>");
                    result.Append("<td>评论审核");
                    result.Append("</td>");
                    result.Append("<td>评论管理");
                    result.Append("</td>");
                    hasNodeShowTitle = true;
                    break;
                case "NodesManage":
                    result.Append("<td>设置当前节点");
                    result.Append("</td>");
                    result.Append("<td>子节点管理");
                    result.Append("</td>");
                    hasNodeShowTitle = true;
                    break;
                case "CategoryInfoManage":
                    result.Append("<td>内容查看");
                    result.Append("</td>");
                    result.Append("<td>内容录入");
                    result.Append("</td>");
                    result.Append("<td>内容审核");
                    result.Append("</td>");
                    result.Append("<td>内容信息管理");
                    result.Append("</td>");
                    hasNodeShowTitle = true;
                    break;
                case "ProductManage":
                    result.Append("<td>商品查看");
                    result.Append("</td>");
                    result.Append("<td>商品录入");
                    result.Append("</td>");
                    result.Append("<td>商品审核");
                    result.Append("</td>");
                    result.Append("<td >商品信息管理");
                    result.Append("</td>");
                    hasNodeShowTitle = true;
                    break;
            }

            // The first recognised code sets the string; later ones are appended after a comma
            // unless IndexOf already finds them as a substring. For example, "CategoryInfoManage"
            // then "CommentManage" then "CommentManage" again gives
            // "CategoryInfoManage,CommentManage".
            if (!string.IsNullOrEmpty(showNodeOrder) && hasNodeShowTitle == true)
            {
                if (showNodeOrder.IndexOf(operateCode) < 0)
                {
                    showNodeOrder = showNodeOrder + "," + operateCode;
                }
            }
            else
            {
                if (hasNodeShowTitle)
                {
                    showNodeOrder = operateCode;
                }
            }

            return hasNodeShowTitle;
        }

        /// <summary>
        /// Fills the "所有栏目" row. Each Label is only a holder for Text, which starts empty, so a
        /// right that is not granted renders as an empty cell.
        /// </summary>
        private void SetContentAll(StringBuilder result)
        {
            Label LblNodeContentPreview = new Label();
            Label LblNodeContentInput = new Label();
            Label LblNodeContentCheck = new Label();
            Label LblNodeContentManage = new Label();

            Label LblNodeCommentReply = new Label();
            Label LblNodeCommentCheck = new Label();
            Label LblNodeCommentManage = new Label();

            Label LblNodeShopPreview = new Label();
            Label LblNodeShopInput = new Label();
            Label LblNodeShopCheck = new Label();
            Label LblNodeShopManage = new Label();

            Label LblCurrentNodesManage = new Label();
            Label LblChildNodesManage = new Label();

            if (CheckPermission("CategoryInfoManage", ""))
            {
                LblNodeContentPreview.ID = "nodeContentPreview";
                LblNodeContentInput.ID = "nodeContentInput";
                LblNodeContentCheck.ID = "nodeContentCheck";
                LblNodeContentManage.ID = "nodeContentManage";
            }
            if (CheckPermission("CommentManage", ""))
            {
                LblNodeCommentReply.ID = "nodeCommentReply";
                LblNodeCommentCheck.ID = "nodeCommentCheck";
                LblNodeCommentManage.ID = "nodeCommentManage";
            }
            if (CheckPermission("ProductManage", ""))
            {
                LblNodeShopPreview.ID = "nodeContentPreview";
                LblNodeShopInput.ID = "nodeContentInput";
                LblNodeShopCheck.ID = "nodeContentCheck";
                LblNodeShopManage.ID = "nodeContentManage";
            }
            if (CheckPermission("NodesManage", ""))
            {
                LblCurrentNodesManage.ID = "currentNodesManage";
                LblChildNodesManage.ID = "childNodesManage";
            }

            // Only records with NodeId -1 count here. Each is compared with every code of each
            // permitted group, and a match both ticks the cell and sets the flag SetContent reads
            // later.
            for (int i = 0; i < roleNodePermissionsList.Count; i++)
            {
                if (roleNodePermissionsList[i].NodeId == -1)
                {

                    if (CheckPermission("CategoryInfoManage", ""))
                    {
                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.真实权限_栏目内容_查看)
                        {
                            LblNodeContentPreview.Text = cellText;
                            isNodePreviewAll = true;
                        }

                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.真实权限_栏目内容_添加)
                        {
                            LblNodeContentInput.Text = cellText;
                            isNodeInputAll = true;
                        }

                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.真实权限_栏目内容_审核)
                        {
                            LblNodeContentCheck.Text = cellText;
                            isNodeCheckAll = true;
                        }

                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.真实权限_栏目内容_管理)
                        {
                            LblNodeContentManage.Text = cellText;
                            isNodeManageAll = true;
                        }

                    }
                    if (CheckPermission("CommentManage", ""))
                    {
                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.真实权限_评论回复)
                        {
                            LblNodeCommentReply.Text = cellText;
                            isChkNodeCommentReplyAll = true;
                        }

                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.真实权限_评论审核)
                        {
                            LblNodeCommentCheck.Text = cellText;
                            isChkNodeCommentCheckAll = true;
                        }

                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.真实权限_评论管理)
                        {
                            LblNodeCommentManage.Text = cellText;
                            isChkNodeCommentManageAll = true;
                        }

                    }

                    // The product group tests the same 栏目内容 codes as the content group above, so a
                    // single id -1 record such as 真实权限_栏目内容_查看 ticks both the content and the
                    // product preview cells.
                    if (CheckPermission("ProductManage", ""))
                    {
                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.真实权限_栏目内容_查看)
                        {
                            LblNodeShopPreview.Text = cellText;
                            isNodeShopPreviewAll = true;
                        }

                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.真实权限_栏目内容_添加)
                        {
                            LblNodeShopInput.Text = cellText;
                            isNodeShopInputAll = true;
                        }


                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.真实权限_栏目内容_审核)
                        {
                            LblNodeShopCheck.Text = cellText;
                            isNodeShopCheckAll = true;
                        }


                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.真实权限_栏目内容_管理)
                        {
                            LblNodeShopManage.Text = cellText;
                            isNodeShopManageAll = true;
                        }



                    }

                    if (CheckPermission("NodesManage", ""))
                    {
                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.真实权限_栏目设置_栏目属性设置)
                        {
                            LblCurrentNodesManage.Text = cellText;
                            isCurrentNodesManageAll = true;
                        }

                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.真实权限_栏目设置_子栏目设置)
                        {
                            LblChildNodesManage.Text = cellText;
                            isChildNodesManageAll = true;
                        }

                    }


                }
            }

            // Emits cells group by group, in the order the header used. Splitting an empty
            // showNodeOrder yields one "", which matches no case, so no cells are written.
            foreach (string operateCode in showNodeOrder.Split(','))
            {
                switch (operateCode)
                {
                    case "CategoryInfoManage":
                        //内容
                        if (CheckPermission("CategoryInfoManage", ""))
                        {
                            SetLabelTd(result, LblNodeContentPreview);
                            SetLabelTd(result, LblNodeContentInput);
                            SetLabelTd(result, LblNodeContentCheck);
                            SetLabelTd(result, LblNodeContentManage);
                        }
                        break;
                    case "CommentManage":
                        //评论
                        if (CheckPermission("CommentManage", ""))
                        {
                            SetLabelTd(result, LblNodeCommentReply);
                            SetLabelTd(result, LblNodeCommentCheck);
                            SetLabelTd(result, LblNodeCommentManage);
                        }
                        break;
                    case "ProductManage":
                        //商品
                        if (CheckPermission("ProductManage", ""))
                        {
                            SetLabelTd(result, LblNodeShopPreview);
                            SetLabelTd(result, LblNodeShopInput);
                            SetLabelTd(result, LblNodeShopCheck);
                            SetLabelTd(result, LblNodeShopManage);
                        }
                        break;
                    case "NodesManage":
                        if (CheckPermission("NodesManage", ""))
                        {
                            SetLabelTd(result, LblCurrentNodesManage);
                            SetLabelTd(result, LblChildNodesManage);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Writes one row per section whose NodeDir is non-empty; sections with an empty or null
        /// directory get no row. The labels are created anew for each section, so ticks from one
        /// row never carry over into the next.
        /// </summary>
        private void SetContent(StringBuilder result)
        {
            foreach (NodeInfo nodeInfo in iListNodeInfo)
            {
                if (!string.IsNullOrEmpty(nodeInfo.NodeDir))
                {
                    Label LblNodeContentPreview = new Label();
                    Label LblNodeContentInput = new Label();
                    Label LblNodeContentCheck = new Label();
                    Label LblNodeContentManage = new Label();

                    Label LblNodeCommentReply = new Label();
                    Label LblNodeCommentCheck = new Label();
                    Label LblNodeCommentManage = new Label();

                    Label LblNodeShopPreview = new Label();
                    Label LblNodeShopInput = new Label();
                    Label LblNodeShopCheck = new Label();
                    Label LblNodeShopManage = new Label();


                    Label LblCurrentNodesManage = new Label();
                    Label LblChildNodesManage = new Label();

                    LblNodeContentPreview.ID = nodeInfo.NodeDir;
                    LblNodeContentInput.ID = nodeInfo.NodeDir;
                    LblNodeContentCheck.ID = nodeInfo.NodeDir;
                    LblNodeContentManage.ID = nodeInfo.NodeDir;

                    LblNodeCommentReply.ID = nodeInfo.NodeDir;
                    LblNodeCommentCheck.ID = nodeInfo.NodeDir;
                    LblNodeCommentManage.ID = nodeInfo.NodeDir;

                    LblNodeShopPreview.ID = nodeInfo.NodeDir;
                    LblNodeShopInput.ID = nodeInfo.NodeDir;
                    LblNodeShopCheck.ID = nodeInfo.NodeDir;
                    LblNodeShopManage.ID = nodeInfo.NodeDir;

                    LblCurrentNodesManage.ID = nodeInfo.NodeDir;
                    LblChildNodesManage.ID = nodeInfo.NodeDir;

                    result.Append("<tr class='tdbg' align='center'>");
                    result.Append("<td>");
                    // A null section name is written as an empty cell.
                    result.Append(nodeInfo.NodeName ?? "");
                    result.Append("</td>");

                    // Scans every permission record for this section, so the cost grows with
                    // sections times records. A cell is ticked only when the matching *All flag is
                    // false. For example, a record {NodeId 5, 真实权限_栏目内容_审核} ticks section 5's 内容审核
                    // cell, unless an id -1 record with that code already ticked the "所有栏目" row.
                    for (int j = 0; j < roleNodePermissionsList.Count; j++)
                    {
                        if (roleNodePermissionsList[j].NodeId == nodeInfo.NodeId)
                        {
                            if (CheckPermission("CategoryInfoManage", ""))
                            {
                                if ((int)roleNodePermissionsList[j].OperateCode == (int)OperateCode.真实权限_栏目内容_查看 && !isNodePreviewAll)
                                {
                                    LblNodeContentPreview.Text = cellText;
                                }

                                if ((int)roleNodePermissionsList[j].OperateCode == (int)OperateCode.真实权限_栏目内容_添加 && !isNodeInputAll)
                                {
                                    LblNodeContentInput.Text = cellText;
                                }

                                if ((int)roleNodePermissionsList[j].OperateCode == (int)OperateCode.真实权限_栏目内容_审核 && !isNodeCheckAll)
                                {
                                    LblNodeContentCheck.Text = cellText;
                                }

                                if ((int)roleNodePermissionsList[j].OperateCode == (int)OperateCode.真实权限_栏目内容_管理 && !isNodeManageAll)
                                {
                                    LblNodeContentManage.Text = cellText;
                                }
                            }


                            if (CheckPermission("CommentManage", ""))
                            {
                                if ((int)roleNodePermissionsList[j].OperateCode == (int)OperateCode.真实权限_评论回复 && !isChkNodeCommentReplyAll)
                                {
                                    LblNodeCommentReply.Text = cellText;
                                }

                                if ((int)roleNodePermissionsList[j].OperateCode == (int)OperateCode.真实权限_评论审核 && !isChkNodeCommentCheckAll)
                                {
                                    LblNodeCommentCheck.Text = cellText;
                                }

                                if ((int)roleNodePermissionsList[j].OperateCode == (int)OperateCode.真实权限_评论管理 && !isChkNodeCommentManageAll)
                                {
                                    LblNodeCommentManage.Text = cellText;
                                }

                            }

                            if (CheckPermission("ProductManage", ""))
                            {
                                if ((int)roleNodePermissionsList[j].OperateCode == (int)OperateCode.真实权限_栏目内容_查看 && !isNodeShopPreviewAll)
                                {
                                    LblNodeShopPreview.Text = cellText;
                                }

                                if ((int)roleNodePermissionsList[j].OperateCode == (int)OperateCode.真实权限_栏目内容_添加 && !isNodeShopInputAll)
                                {
                                    LblNodeShopInput.Text = cellText;
                                }

                                if ((int)roleNodePermissionsList[j].OperateCode == (int)OperateCode.真实权限_栏目内容_审核 && !isNodeShopCheckAll)
                                {
                                    LblNodeShopCheck.Text = cellText;
                                }

                                if ((int)roleNodePermissionsList[j].OperateCode == (int)OperateCode.真实权限_栏目内容_管理 && !isNodeShopManageAll)
                                {
                                    LblNodeShopManage.Text = cellText;
                                }

                            }

                            if (CheckPermission("NodesManage", ""))
                            {
                                if ((int)roleNodePermissionsList[j].OperateCode == (int)OperateCode.真实权限_栏目设置_栏目属性设置 && !isCurrentNodesManageAll)
                                {
                                    LblCurrentNodesManage.Text = cellText;
                                }

                                if ((int)roleNodePermissionsList[j].OperateCode == (int)OperateCode.真实权限_栏目设置_子栏目设置 && !isChildNodesManageAll)
                                {
                                    LblChildNodesManage.Text = cellText;
                                }

                            }


                        }
                    }

                    // Uses the same showNodeOrder walk as SetContentAll, so each section row has
                    // its cells in the same order as the header.
                    foreach (string operateCode in showNodeOrder.Split(','))
                    {
                        switch (operateCode)
                        {
                            case "CategoryInfoManage":
                                //内容
                                if (CheckPermission("CategoryInfoManage", ""))
                                {
                                    SetLabelTd(result, LblNodeContentPreview);
                                    SetLabelTd(result, LblNodeContentInput);
                                    SetLabelTd(result, LblNodeContentCheck);
                                    SetLabelTd(result, LblNodeContentManage);
                                }
                                break;
                            case "CommentManage":
                                //评论
                                if (CheckPermission("CommentManage", ""))
                                {
                                    SetLabelTd(result, LblNodeCommentReply);
                                    SetLabelTd(result, LblNodeCommentCheck);
                                    SetLabelTd(result, LblNodeCommentManage);
                                }
                                break;
                            case "ProductManage":
                                //商品
                                if (CheckPermission("ProductManage", ""))
                                {
                                    SetLabelTd(result, LblNodeShopPreview);
                                    SetLabelTd(result, LblNodeShopInput);
                                    SetLabelTd(result, LblNodeShopCheck);
                                    SetLabelTd(result, LblNodeShopManage);
                                }
                                break;
                            case "NodesManage":
                                if (CheckPermission("NodesManage", ""))
                                {
                                    SetLabelTd(result, LblCurrentNodesManage);
                                    SetLabelTd(result, LblChildNodesManage);
                                }
                                break;
                        }
                    }

                    result.Append("</tr>");
                }
            }
        }


        /// <summary>
        /// Builds the topic grid the same way ShowNodes builds the section grid. It scans the same
        /// menu nodes but recognises only the two topic codes, and writes into LblSpecial only if
        /// at least one header group was written.
        /// </summary>
        private void ShowSpecial()
        {
            bool hasSpecialShowTitle = false;

            StringBuilder result = new StringBuilder();
            result.Append("<table border='0' cellpadding='5' cellspacing='1' class='border'>");
            result.Append("<tr class='gridtitle' align='center'>");
            result.Append("<td>专题名</td>");

            // Header pass: any permitted, recognised topic code writes its header cells and is
            // recorded in showSpecialOrder.
            XmlNodeList xmlNodeList = xmlDoc.SelectNodes("/menu/channelMenu/mainMenu");
            string operateCode = string.Empty;
            foreach (XmlNode node in xmlNodeList)
            {
                operateCode = GetAttributeValue(node, "operateCode");

                if (CheckPermission(operateCode, GetAttributeValue(node, "ShowOnForm")))
                {
                    if (AppendSpecialTitleTD(result, operateCode) && !hasSpecialShowTitle)
                    {
                        hasSpecialShowTitle = true;
                    }
                }

                XmlNodeList xmlNodeList1 = node.SelectNodes("subMenu");
                foreach (XmlNode xmlNode1 in xmlNodeList1)
                {
                    operateCode = GetAttributeValue(xmlNode1, "operateCode");

                    if (CheckPermission(operateCode, GetAttributeValue(xmlNode1, "ShowOnForm")))
                    {
                        if (AppendSpecialTitleTD(result, operateCode) && !hasSpecialShowTitle)
                        {
                            hasSpecialShowTitle = true;
                        }
                    }
                }

            }
            result.Append("</tr>");

            result.Append("<tr class='tdbg' align='center'>");
            result.Append("<td>所有栏目");
            result.Append("</td>");
            // SetContentSpecialAll sets the topic *All flags, which SetContentSpecial reads, so
            // the order of these two calls matters.
            SetContentSpecialAll(result);
            result.Append("</tr>");

            SetContentSpecial(result);

            result.Append("</table>");
            if (hasSpecialShowTitle)
            {
                LblSpecial.Text = result.ToString();
            }
        }

        /// <summary>
        /// Writes two header cells for either topic code and returns true; any other code writes
        /// nothing and returns false.
        /// </summary>
        private bool AppendSpecialTitleTD(StringBuilder result, string operateCode)
        {
            bool hasNodeShowTitle = false;
            switch (operateCode)
            {
                case "SpecialInfoManage":
                    result.Append("<td>专题添加内容");
                    result.Append("</td>");
                    result.Append("<td>专题内容管理");
                    result.Append("</td>");
                    hasNodeShowTitle = true;
                    break;
                case "ProductSpecialInfoManage":
                    result.Append("<td>专题添加商品");
                    result.Append("</td>");
                    result.Append("<td>专题商品管理");
                    result.Append("</td>");
                    hasNodeShowTitle = true;
                    break;
            }

            // Records the code once, using the same substring test as AppendNodeTitleTD. For
            // example, "SpecialInfoManage" then "ProductSpecialInfoManage" gives
            // "SpecialInfoManage,ProductSpecialInfoManage".
            if (!string.IsNullOrEmpty(showSpecialOrder) && hasNodeShowTitle == true)
            {
                if (showSpecialOrder.IndexOf(operateCode) < 0)
                {
                    showSpecialOrder = showSpecialOrder + "," + operateCode;
                }
            }
            else
            {
                if (hasNodeShowTitle)
                {
                    showSpecialOrder = operateCode;
                }
            }

            return hasNodeShowTitle;
        }

        /// <summary>
        /// Fills the topic "所有栏目" row from records with SpecialId -1, setting the flags that
        /// SetContentSpecial uses to skip per-topic ticks.
        /// </summary>
        private void SetContentSpecialAll(StringBuilder result)
        {
            Label LblSpecialInput = new Label();
            Label LblSepcialManage = new Label();
            if (CheckPermission("SpecialInfoManage", ""))
            {
                LblSpecialInput.ID = "specialContentInput";
                LblSepcialManage.ID = "sepcialContentManage";
            }

            Label LblSpecialShopInput = new Label();
            Label LblSepcialShopManage = new Label();
            if (CheckPermission("ProductSpecialInfoManage", ""))
            {
                LblSpecialShopInput.ID = "specialContentShopInput";
                LblSepcialShopManage.ID = "sepcialContentShopManage";
            }

            // Both groups test the same 专题内容 codes, so one id -1 record such as 真实权限_专题内容_添加 ticks
            // the content-input cell and the product-input cell together.
            for (int i = 0; i < roleSpecialPermissionsInfo.Count; i++)
            {
                if (roleSpecialPermissionsInfo[i].SpecialId == -1)
                {

                    if (CheckPermission("SpecialInfoManage", ""))
                    {
                        if ((int)roleSpecialPermissionsInfo[i].OperateCode == (int)OperateCode.真实权限_专题内容_添加)
                        {
                            LblSpecialInput.Text = cellText;
                            isSpecialInputAll = true;
                        }

                        if ((int)roleSpecialPermissionsInfo[i].OperateCode == (int)OperateCode.真实权限_专题内容_管理)
                        {
                            LblSepcialManage.Text = cellText;
                            isSpecialManageAll = true;
                        }

                    }

                    if (CheckPermission("ProductSpecialInfoManage", ""))
                    {
                        if ((int)roleSpecialPermissionsInfo[i].OperateCode == (int)OperateCode.真实权限_专题内容_添加)
                        {
                            LblSpecialShopInput.Text = cellText;
                            isSpecialInputShopAll = true;
                        }

                        if ((int)roleSpecialPermissionsInfo[i].OperateCode == (int)OperateCode.真实权限_专题内容_管理)
                        {
                            LblSepcialShopManage.Text = cellText;
                            isSpecialManageShopAll = true;
                        }

                    }

                }
            }

            // Cells follow showSpecialOrder so they line up with the header written by
            // AppendSpecialTitleTD; an empty order string writes no cells.
            foreach (string operateCode in showSpecialOrder.Split(','))
            {
                switch (operateCode)
                {
                    case "SpecialInfoManage":
                        //内容
                        if (CheckPermission("SpecialInfoManage", ""))
                        {
                            SetLabelTd(result, LblSpecialInput);
                            SetLabelTd(result, LblSepcialManage);
                        }
                        break;
                    case "ProductSpecialInfoManage":
                        //商品
                        if (CheckPermission("ProductSpecialInfoManage", ""))
                        {
                            SetLabelTd(result, LblSpecialShopInput);
                            SetLabelTd(result, LblSepcialShopManage);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Writes one row per topic. Unlike the section grid, no topic is skipped for lacking a
        /// directory.
        /// </summary>
        private void SetContentSpecial(StringBuilder result)
        {
            foreach (SpecialInfo specialInfo in iListSpecialInfo)
            {
                Label LblSpecialInput = new Label();
                Label LblSepcialSckManage = new Label();

                LblSpecialInput.ID = specialInfo.SpecialDir;
                LblSepcialSckManage.ID = specialInfo.SpecialDir;
                Label LblSpecialShopInput = new Label();
                Label LblSepcialShopSckManage = new Label();

                LblSpecialShopInput.ID = specialInfo.SpecialDir;
                LblSepcialShopSckManage.ID = specialInfo.SpecialDir;

                result.Append("    <tr class='tdbg' align='center'>");
                result.Append("        <td>");
                // The topic name is HTML-encoded before it is appended, whereas the section name is
                // null-coalesced to "".
                result.Append("           " + HttpUtility.HtmlEncode(specialInfo.SpecialName));
                result.Append("        </td>");

                // Ticks a cell only for records of this topic whose right is not already covered
                // by an id -1 record. For example, {SpecialId 3, 真实权限_专题内容_管理} ticks topic 3's
                // 专题内容管理 cell while isSpecialManageAll is false.
                for (int j = 0; j < roleSpecialPermissionsInfo.Count; j++)
                {
                    if (roleSpecialPermissionsInfo[j].SpecialId == specialInfo.SpecialId)
                    {

                        if (CheckPermission("SpecialInfoManage", ""))
                        {
                            if ((int)roleSpecialPermissionsInfo[j].OperateCode == (int)OperateCode.真实权限_专题内容_添加 && !isSpecialInputAll)
                            {
                                LblSpecialInput.Text = cellText;
                            }

                            if ((int)roleSpecialPermissionsInfo[j].OperateCode == (int)OperateCode.真实权限_专题内容_管理 && !isSpecialManageAll)
                            {
                                LblSepcialSckManage.Text = cellText;
                            }

                        }

                        if (CheckPermission("ProductSpecialInfoManage", ""))
                        {
                            if ((int)roleSpecialPermissionsInfo[j].OperateCode == (int)OperateCode.真实权限_专题内容_添加 && !isSpecialInputShopAll)
                            {
                                LblSpecialShopInput.Text = cellText;
                            }

                            if ((int)roleSpecialPermissionsInfo[j].OperateCode == (int)OperateCode.真实权限_专题内容_管理 && !isSpecialManageShopAll)
                            {
                                LblSepcialShopSckManage.Text = cellText;
                            }

                        }

                    }
                }

                // Same ordering walk as in SetContentSpecialAll, so the row's cells align with the
                // header.
                foreach (string operateCode in showSpecialOrder.Split(','))
                {
                    switch (operateCode)
                    {
                        case "SpecialInfoManage":
                            //内容
                            if (CheckPermission("SpecialInfoManage", ""))
                            {
                                SetLabelTd(result, LblSpecialInput);
                                SetLabelTd(result, LblSepcialSckManage);
                            }
                            break;
                        case "ProductSpecialInfoManage":
                            //商品
                            if (CheckPermission("ProductSpecialInfoManage", ""))
                            {
                                SetLabelTd(result, LblSpecialShopInput);
                                SetLabelTd(result, LblSepcialShopSckManage);
                            }
                            break;
                    }
                }
                result.Append("    </tr>");
            }
        }

        /// <summary>
        /// Wraps a label's Text in one table cell. The text is appended as is, so the cellText tick
        /// renders as markup, and an empty Text gives an empty cell that keeps the columns aligned.
        /// </summary>
        private void SetLabelTd(StringBuilder result, Label objLabel)
        {
            result.Append("        <td>");
            result.Append("           " + objLabel.Text);
            result.Append("        </td>");
        }
    }
}
