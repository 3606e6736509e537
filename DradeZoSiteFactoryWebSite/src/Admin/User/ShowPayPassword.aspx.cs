/*
 * Builds read-only tables showing which content nodes and special topics an administrator's roles
 * grant, and a menu of the operations that administrator may reach. Page_Load picks whose
 * permissions to show and calls PageLoad. PageLoad loads the menu XML and the node, topic and
 * permission lists, binds the nested quick-link repeaters, then runs ShowNodes and ShowSpecial.
 * Each Show method first scans the menu to append header column groups and records their order in
 * showNodeOrder or showSpecialOrder. It then writes an "all" row and one row per node or topic in
 * that same column order. The "all" rows set flags that the per-row passes read, so they must run
 * first.
 */
using System;
using System.Collections;
using System.Text;
using System.Web;
using System.Xml;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.AccessManage;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using DradeZo.Framework.Controls;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    /// <summary>
    /// Every field below is filled during one first-time request, so nothing carries over to a
    /// postback, where Page_Load only rebuilds the hashtable.
    /// </summary>
    public class ShowPayPassword : AdminPage
    {
        #region 定义变量

        /// <summary>
        /// HTML for a red bold check mark, written by SetLabelTd into the cell of each granted
        /// operation; a cell for an operation that is not granted stays empty.
        /// </summary>
        private const string cellText = "<span style='color:Red'><b>√</b></span>";
        /// <summary>
        /// Comma-separated operate codes in the order AppendNodeTitleTD wrote their header groups,
        /// for example "ProductManage,CommentManage". SetContentAll and SetContent split it so body
        /// cells come out in the same order as the headers.
        /// </summary>
        private string showNodeOrder = String.Empty;
        /// <summary>
        /// Plays the same part for the topic table: AppendSpecialTitleTD builds it, and
        /// SetContentSpecialAll and SetContentSpecial split it.
        /// </summary>
        private string showSpecialOrder = String.Empty;
        /// <summary>
        /// The main menu document loaded in PageLoad. The repeater handlers and both Show methods
        /// query it, so it must be loaded before DataBind and before ShowNodes.
        /// </summary>
        private XmlDocument xmlDoc;
        /// <summary>
        /// These lists are fetched in PageLoad. Each permission entry carries a node or topic id,
        /// where -1 stands for all of them, plus an operate code.
        /// </summary>
        private IList<NodeInfo> iListNodeInfo;        //节点列表
        private IList<RoleNodePermissionsInfo> roleNodePermissionsList;
        private IList<SpecialTree> iListSpecialTree; //专题列表
        private IList<RoleSpecialPermissionsInfo> roleSpecialPermissionsInfo;

        /// <summary>
        /// SetContentAll sets these when an entry with NodeId -1 grants the operation. SetContent
        /// reads them and then leaves that column blank on every node row, so the grant shows once,
        /// in the "all" row.
        /// </summary>
        private bool isNodePreviewAll;            //是否节点所有预览
        private bool isNodeInputAll;              //是否节点所有录入
        private bool isNodeCheckAll;              //是否节点所有审核
        private bool isNodeManageAll;             //是否节点所有管理
        /// <summary>
        /// SetContentSpecialAll sets these from entries with SpecialId -1, and SetContentSpecial
        /// reads them. The shop pair further down works the same way from the same SpecialTopic
        /// codes.
        /// </summary>
        private bool isSpecialInputAll;           //是否专题所有录入
        private bool isSpecialManageAll;          //是否专题所有管理
        private bool isChkNodeCommentReplyAll;    //是否审核评论回复所有 
        private bool isChkNodeCommentCheckAll;    //是否审核评论审核所有 
        private bool isChkNodeCommentManageAll;   //是否审核评论管理所有 

        /// <summary>
        /// Shop counterparts of the content flags, set from the same Category operate codes. One
        /// all-nodes entry can therefore set both a content flag and a shop flag when both groups
        /// are permitted.
        /// </summary>
        private bool isNodeShopPreviewAll;            //是否节点所有预览
        private bool isNodeShopInputAll;              //是否节点所有录入
        private bool isNodeShopCheckAll;              //是否节点所有审核
        private bool isNodeShopManageAll;             //是否节点所有管理

        private bool isSpecialInputShopAll;           //是否专题所有录入
        private bool isSpecialManageShopAll;          //是否专题所有管理

        /// <summary>
        /// Set from all-nodes CurrentNodesManage and ChildNodesManage entries and read the same way
        /// by SetContent.
        /// </summary>
        private bool isCurrentNodesManageAll;         //是否当前节点管理所有
        private bool isChildNodesManageAll;           //是否子节点管理所有

        /// <summary>
        /// Holds the AdminName query value. When it is empty, the two-argument CheckPermission
        /// checks the signed-in administrator; otherwise it checks the named one.
        /// </summary>
        private string adminNames;
        /// <summary>
        /// Rebuilt in Page_Load with one false entry per header group. The title methods remove a
        /// key once its columns are written, so a code that appears in several menu entries still
        /// yields one column group.
        /// </summary>
        private Hashtable haOperateCode;

        #endregion

        /// <summary>
        /// Page_Load hides either PanelShow or PanelShowDetails. NodeTr and SpecialTr are made
        /// visible only when their table got at least one header group.
        /// </summary>
        protected ExtendedSiteMapPath SmpNavigator;
        protected ExtendedLiteral LitMy;
        protected Panel PanelShowDetails;
        protected Repeater RptQuickLinks;
        protected Panel PanelShow;
        protected HtmlTableRow NodeTr;
        protected ExtendedLiteral LblNode;
        protected HtmlTableRow SpecialTr;
        protected ExtendedLiteral LblSpecial;


        /// <summary>
        /// Runs on every request but fills the page only on the first one.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The six keys are the header groups: four node groups consumed by AppendNodeTitleTD
            // and two topic groups consumed by AppendSpecialTitleTD.
            haOperateCode = new Hashtable();
            //编辑评论
            haOperateCode.Add("CommentManage", false);
            //设置节点
            haOperateCode.Add("NodesManage", false);
            //节点内容
            haOperateCode.Add("CategoryInfoManage", false);
            //商品管理
            haOperateCode.Add("ProductManage", false);
            //专题管理
            haOperateCode.Add("SpecialInfoManage", false);
            //专题商品管理
            haOperateCode.Add("ProductSpecialInfoManage", false);

            // On a postback the tables are not rebuilt, and the fields stay unset.
            if (!IsPostBack)
            {
                // AdminName selects whose permissions are shown; an empty value means the
                // signed-in administrator.
                adminNames = RequestString("AdminName");
                if (string.IsNullOrEmpty(adminNames))
                {
                    // adminNames stays empty on this path, so every two-argument permission check
                    // runs against the signed-in administrator.
                    if (PEContext.Current.Admin.IsSuperAdmin)
                    {
                        //超级管理员
                        PanelShowDetails.Visible = false;
                    }
                    else
                    {
                        //根据本管理员名称对应的角色,调用PageLoad初始化此角色的权限
                        PanelShow.Visible = false;
                        PageLoad(PEContext.Current.Admin.AdminName);
                    }
                }
                else
                {
                    // Only a super administrator may view another administrator; for anyone else
                    // this branch hides and fills nothing.
                    if (PEContext.Current.Admin.IsSuperAdmin)
                    {
                        // The name is HTML-encoded before it goes into the markup.
                        LitMy.Text = "管理员<span style='color:blue;letter-spacing:0px;'> " + HttpUtility.HtmlEncode(adminNames) + " </span>";
                        AdministratorInfo administratorInfo = Administrators.GetAdministratorByAdminName(adminNames);
                        // Wrapping the id list in commas lets one ordinal comparison test for a
                        // list made of role id 0 alone. For example "0" becomes ",0," and matches,
                        // while "0,3" becomes ",0,3," and does not, so that administrator's
                        // details are shown.
                        string str = "," + RoleMembers.GetRoleIdListByAdminId(administratorInfo.AdminId) + ",";
                        if (String.CompareOrdinal(str, ",0,") == 0)
                        {
                            //角色为超级管理员时不显示权限明细
                            PanelShowDetails.Visible = false;
                        }
                        else
                        {
                            //显示本管理员所对应的所有权限
                            PanelShow.Visible = false;
                            //根据前台传过来的管理员名称对应的角色,初始化所有的C#相关的权限
                            PageLoad(adminNames);
                        }
                    }
                }
            }
        }



        private void PageLoad(string adminName)
        {
            // Everything loaded here is read later by the repeater handlers and the Show methods,
            // so this method must run before any of them.
            xmlDoc = new XmlDocument();
            string xmlPath = Utility.ServerMapPath(SiteConfig.MainMenuFilepath);
            // A malformed menu file is reported through WriteErrMsg with the parser's message.
            // Only XmlException is caught, so other load failures, such as a missing file,
            // propagate from here.
            try
            {
                xmlDoc.Load(xmlPath);
            }
            catch (XmlException ex)
            {
                WriteErrMsg("MainMenu.xml配置文件不符合XML规范，具体错误信息：" + ex.Message);
            }

            // Node and topic lists are read in full, while the permission lists are filtered by
            // adminName. Rows appear for every node and topic, and only the marks depend on the
            // role.
            iListNodeInfo = Nodes.GetNodesList();
            roleNodePermissionsList = RolePermissions.GetAllNodePermissionsByAdminName(adminName);
            iListSpecialTree = Special.GetSpecialTree();
            roleSpecialPermissionsInfo = RolePermissions.GetSpecialPermssionByAdminName(adminName);

            #region 快捷设置

            // Each channelMenu element becomes one quick-link item, and
            // RptQuickLinks_ItemDataBound then binds its mainMenu children.
            RptQuickLinks.DataSource = xmlDoc.SelectNodes("/menu/channelMenu");
            RptQuickLinks.DataBind();

            #endregion

            // ShowNodes consumes the node keys of haOperateCode and ShowSpecial the topic keys, so
            // the two passes do not use each other's keys.
            ShowNodes();
            ShowSpecial();
        }


        //--------------------------------------------------
        //功能：操作权限检查
        //参数：operateCode操作权限编号
        //--------------------------------------------------
        private bool CheckPermission(string operateCode)
        {
            // A menu entry marked "None" needs no permission. Every other code, including the
            // empty string from a missing attribute, goes to the string overload of AccessCheck,
            // which never receives adminNames, so the quick links follow the signed-in
            // administrator.
            if (operateCode == "None")
            {
                return true;
            }
            return RolePermissions.AccessCheck(operateCode);
        }

        //--------------------------------------------------
        //功能：操作权限检查
        //参数：operateCode操作权限编号,showOnForm是否显示在表单区域
        //--------------------------------------------------
        private bool CheckPermission(string operateCode, string showOnForm)
        {
            // This overload decides table columns, so a menu entry with ShowOnForm "false" never
            // gets a column. Callers pass an empty string when they want only the permission test.
            if (showOnForm == "false")
            {
                return false;
            }
            if (operateCode == "None")
            {
                return false;
            }
            // Codes that are not names in OperateCode are rejected before Enum.Parse, which would
            // throw on them. The match is case-sensitive, so "commentmanage" fails here.
            if (!Enum.IsDefined(typeof(OperateCode), operateCode))
            {
                return false;
            }
            // Parse is reached only after IsDefined succeeds, so it maps the name to its enum
            // value without throwing.
            OperateCode operateCode1 = (OperateCode)Enum.Parse(typeof(OperateCode), operateCode);
            // With no AdminName, the signed-in administrator is checked; otherwise the named
            // administrator is, so the columns reflect the role being displayed.
            if (String.IsNullOrEmpty(adminNames))
            {
                return RolePermissions.AccessCheck(operateCode1);
            }
            return RolePermissions.AccessCheck(operateCode1, adminNames);
        }

        //--------------------------------------------------
        //功能：取得节点属性值
        //参数：attributeName节点属性名
        //--------------------------------------------------
        private string GetAttributeValue(XmlNode xmlNode, string attributeName)
        {
            // Returns an empty string, never null, for a null node or a missing attribute, so
            // callers can compare or switch on the result directly.
            string returnValue = "";
            if (xmlNode != null)
            {
                XmlAttribute attribute = xmlNode.Attributes[attributeName];
                if (attribute != null)
                {
                    returnValue = attribute.Value;
                }
            }
            return returnValue;
        }

        protected void RptQuickLinks_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items are skipped, since only data items carry an
            // XmlNode.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                XmlNode xmlNode = (XmlNode)e.Item.DataItem;
                // Each item starts hidden and is shown only when the channel passes the
                // one-argument check and its id is not MenuMyDeskTop.
                e.Item.Visible = false;
                if (xmlNode != null && CheckPermission(GetAttributeValue(xmlNode, "operateCode"))
                    && GetAttributeValue(xmlNode, "id") != "MenuMyDeskTop")
                {
                    e.Item.Visible = true;

                    Literal litModuleDescription = e.Item.FindControl("LitModuleDescription") as Literal;
                    if (litModuleDescription != null)
                    {
                        // The channel must carry a title attribute, because a missing one throws
                        // here.
                        litModuleDescription.Text = xmlNode.Attributes["title"].Value;
                    }

                    Repeater rptQuickMainLink = (Repeater)e.Item.FindControl("RptQuickMainLink");
                    // The handler is attached before DataBind so that it fires for every mainMenu
                    // item bound just after.
                    rptQuickMainLink.ItemDataBound += RptQuickMainLink_ItemDataBound;
                    // The XPath selects the mainMenu children of the channelMenu whose id equals
                    // this item's id.
                    rptQuickMainLink.DataSource = xmlDoc.SelectNodes("/menu/channelMenu[@id='" + xmlNode.Attributes["id"].Value + "']/mainMenu");
                    rptQuickMainLink.DataBind();
                }

            }
        }

        protected void RptQuickMainLink_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                XmlNode xmlNode = (XmlNode)e.Item.DataItem;

                Repeater rptQuickLink = (Repeater)e.Item.FindControl("RptQuickLink");
                rptQuickLink.ItemDataBound += RptQuickLink_ItemDataBound;
                // The path starts at the document root, so it returns the subMenu elements of
                // every mainMenu with this id across all channels, not only those under this item.
                XmlNodeList xmlChildNodeList = xmlNode.SelectNodes("/menu/channelMenu/mainMenu[@id='" + xmlNode.Attributes["id"].Value + "']/subMenu");
                if (xmlChildNodeList != null)
                {
                    // A main menu with children becomes a titled group of sub links; one without
                    // children is shown as a single link through PlhQuickLink.
                    if (xmlChildNodeList.Count > 0)
                    {
                        e.Item.Visible = false;
                        // The sub-link repeater is bound only for a permitted main menu, so the
                        // children of a denied menu are never evaluated.
                        if (CheckPermission(GetAttributeValue(xmlNode, "operateCode")))
                        {
                            e.Item.Visible = true;
                            rptQuickLink.DataSource = xmlChildNodeList;
                            rptQuickLink.DataBind();
                        }

                    }
                    else
                    {
                        //无子菜单时的样式
                        PlaceHolder phQuickLink = (PlaceHolder)e.Item.FindControl("PlhQuickLink");
                        // The placeholder is made visible before the permission test, but the
                        // whole item is hidden again unless the entry passes, so it renders only
                        // for permitted entries.
                        phQuickLink.Visible = true;
                        e.Item.Visible = false;
                        if (CheckPermission(GetAttributeValue(xmlNode, "operateCode")))
                        {
                            e.Item.Visible = true;
                            string menuId = xmlNode.Attributes["id"].Value;
                            Literal litQuickLink = (Literal)e.Item.FindControl("LitQuickLink");
                            // The menu id becomes part of the li id, so id Foo gives _links_Foo.
                            // The title is inserted as it stands.
                            litQuickLink.Text = "<li id=\"_links_" + menuId + "\">" + xmlNode.Attributes["title"].Value + "</li>";
                        }
                    }
                }
            }
        }

        protected void RptQuickLink_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // The sub-link header shows the title of its main menu. Here e.Item.Parent is the
            // sub-link Repeater, and its Parent is the RepeaterItem bound to the mainMenu node.
            if (e.Item.ItemType == ListItemType.Header)
            {
                Literal litMainLink = e.Item.FindControl("LitMainLink") as Literal; ;
                if (litMainLink != null)
                {
                    litMainLink.Text = ((XmlNode)((RepeaterItem)e.Item.Parent.Parent).DataItem).Attributes["title"].Value;
                }
            }

            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                XmlNode xmlNode = (XmlNode)e.Item.DataItem;
                // Each sub link stays hidden unless it passes the one-argument permission check
                // for its own operateCode.
                e.Item.Visible = false;
                if (xmlNode != null)
                {
                    if (CheckPermission(GetAttributeValue(xmlNode, "operateCode")))
                    {
                        e.Item.Visible = true;
                        string menuId = xmlNode.Attributes["id"].Value;
                        Literal litQuickLink = (Literal)e.Item.FindControl("LitLink");
                        litQuickLink.Text = "<li id=\"_links_" + menuId + "\">" + xmlNode.Attributes["title"].Value + "</li>";
                    }
                }
            }
        }

        private void ShowNodes()
        {
            // Set once any header group is written; without one, NodeTr is left as it was and
            // LblNode is not filled.
            bool hasPermission = false;
            StringBuilder result = new StringBuilder();
            result.Append("<table class='border' cellspacing='1' cellpadding='0' border='0' width='100%'>");
            result.Append("<tr class='gridtitle' align='center' style='background-color:#449AE8;height:25px;'>");
            result.Append("<td style='width:15%'>节点名</td>");

            // Headers follow the document order of mainMenu elements and, within each, of their
            // subMenu children, which is also the order recorded in showNodeOrder.
            XmlNodeList mainNodeList = xmlDoc.SelectNodes("/menu/channelMenu/mainMenu");

            string operateCode = string.Empty;
            foreach (XmlNode xmlNode in mainNodeList)
            {
                operateCode = GetAttributeValue(xmlNode, "operateCode");
                // The && chain short-circuits, so AppendNodeTitleTD runs only for entries passing
                // the two-argument check. The hasPermission test sits last so it never stops a
                // header from being appended.
                if (CheckPermission(operateCode, GetAttributeValue(xmlNode, "ShowOnForm")) && AppendNodeTitleTD(result, operateCode) && hasPermission == false)
                {
                    hasPermission = true;
                }
                XmlNodeList xmlNode1 = xmlNode.SelectNodes("subMenu");
                foreach (XmlNode childXmlNode in xmlNode1)
                {
                    operateCode = GetAttributeValue(childXmlNode, "operateCode");
                    if (CheckPermission(operateCode, GetAttributeValue(childXmlNode, "ShowOnForm"))
                        && AppendNodeTitleTD(result, operateCode) && hasPermission == false)
                    {
                        hasPermission = true;
                    }
                }
            }
            // Closes the header row: the node-name column first, then the groups in showNodeOrder.
            result.Append("</tr>");

            // The second row holds grants given for all nodes. SetContentAll must run before
            // SetContent because it sets the All flags that SetContent reads.
            result.Append("<tr class='tdbg' align='center'>");
            result.Append("<td  align='left'><span style='color:red'>所有栏目</span></td>");
            SetContentAll(result);
            result.Append("</tr>");
            SetContent(result);
            result.Append("</table>");

            if (hasPermission)
            {
                NodeTr.Visible = true;
                LblNode.Text = result.ToString();
            }
        }

        /// <summary>
        /// Writes the header cells of one node group the first time its code is met and records the
        /// code in showNodeOrder. It returns whether anything was written, which is false for codes
        /// outside the four cases and for a group already written.
        /// </summary>
        private bool AppendNodeTitleTD(StringBuilder result, string operateCode)
        {
            bool isTitleTd = false;
            switch (operateCode)
            {
                case "CommentManage":
                    // The key test makes each group appear once, and removing the key afterwards
                    // stops a later menu entry with the same code from adding duplicate columns.
                    // The groups hold three comment, two node, four content and four product
                    // columns.
                    if (haOperateCode.ContainsKey("CommentManage") && !DataConverter.CBoolean(haOperateCode["CommentManage"].ToString()))
                    {
                        result.Append("<td style='width:65px'>评论回复");
                        result.Append("</td>");
                        result.Append("<td style='width:65px'>评论审核");
                        result.Append("</td>");
                        result.Append("<td style='width:65px'>评论管理");
                        result.Append("</td>");
                        isTitleTd = true;
                        haOperateCode.Remove("CommentManage");
                    }
                    break;
                case "NodesManage":
                    if (haOperateCode.ContainsKey("NodesManage") && !DataConverter.CBoolean(haOperateCode["NodesManage"].ToString()))
                    {
                        result.Append("<td style='width:85px'>设置当前节点");
                        result.Append("</td>");
                        result.Append("<td style='width:75px'>子节点管理");
                        result.Append("</td>");
                        isTitleTd = true;
                        haOperateCode.Remove("NodesManage");
                    }
                    break;
                case "CategoryInfoManage":
                    if (haOperateCode.ContainsKey("CategoryInfoManage") && !DataConverter.CBoolean(haOperateCode["CategoryInfoManage"].ToString()))
                    {
                        result.Append("<td style='width:65px'>内容查看");
                        result.Append("</td>");
                        result.Append("<td style='width:65px'>内容录入");
                        result.Append("</td>");
                        result.Append("<td style='width:65px'>内容审核");
                        result.Append("</td>");
                        result.Append("<td style='width:85px'>内容信息管理");
                        result.Append("</td>");
                        isTitleTd = true;
                        haOperateCode.Remove("CategoryInfoManage");
                    }
                    break;
                case "ProductManage":
                    if (haOperateCode.ContainsKey("ProductManage") && !DataConverter.CBoolean(haOperateCode["ProductManage"].ToString()))
                    {
                        result.Append("<td style='width:65px'>商品查看");
                        result.Append("</td>");
                        result.Append("<td style='width:65px'>商品录入");
                        result.Append("</td>");
                        result.Append("<td style='width:65px'>商品审核");
                        result.Append("</td>");
                        result.Append("<td style='width:85px'>商品信息管理");
                        result.Append("</td>");
                        isTitleTd = true;
                        haOperateCode.Remove("ProductManage");
                    }
                    break;
            }

            // The first code written starts the list, and later ones are appended after a comma.
            // For example, CategoryInfoManage then ProductManage gives
            // "CategoryInfoManage,ProductManage". IndexOf is a substring test, and repeats are
            // already blocked by the removed key.
            if (!String.IsNullOrEmpty(showNodeOrder) && isTitleTd != false)
            {
                if (showNodeOrder.IndexOf(operateCode) < 0)
                {
                    showNodeOrder += "," + operateCode;
                }
            }
            else if (isTitleTd)
            {
                showNodeOrder = operateCode;
            }

            // A true result is what sets hasPermission in ShowNodes and so makes the node table
            // visible.
            return isTitleTd;
        }



        /// <summary>
        /// Builds the cells of the "all nodes" row from entries with NodeId -1 and sets the All
        /// flags. The labels only carry Text: SetLabelTd writes Text alone, so the IDs assigned
        /// below never reach the HTML.
        /// </summary>
        private void SetContentAll(StringBuilder result)
        {
            Label lblNodeContentPreview = new Label();
            Label lblNodeContentInput = new Label();
            Label lblNodeContentCheck = new Label();
            Label lblNodeContentManage = new Label();
            Label lblNodeCommentReply = new Label();
            Label lblNodeCommentCheck = new Label();
            Label lblNodeCommentManage = new Label();
            Label lblNodeShopPreview = new Label();
            Label lblNodeShopInput = new Label();
            Label lblNodeShopCheck = new Label();
            Label lblNodeShopManage = new Label();
            Label lblCurrentNodesManage = new Label();
            Label lblChildNodesManage = new Label();

            if (CheckPermission("CategoryInfoManage", ""))
            {
                lblNodeContentPreview.ID = "nodeContentPreview";
                lblNodeContentInput.ID = "nodeContentInput";
                lblNodeContentCheck.ID = "nodeContentCheck";
                lblNodeContentManage.ID = "nodeContentManage";
            }
            if (CheckPermission("CommentManage", ""))
            {
                lblNodeCommentReply.ID = "nodeCommentReply";
                lblNodeCommentCheck.ID = "nodeCommentCheck";
                lblNodeCommentManage.ID = "nodeCommentManage";
            }
            if (CheckPermission("ProductManage", ""))
            {
                lblNodeShopPreview.ID = "nodeContentPreview";
                lblNodeShopInput.ID = "nodeContentInput";
                lblNodeShopCheck.ID = "nodeContentCheck";
                lblNodeShopManage.ID = "nodeContentManage";
            }

            if (CheckPermission("NodesManage", ""))
            {
                lblCurrentNodesManage.ID = "currentNodesManage";
                lblChildNodesManage.ID = "childNodesManage";
            }

            // For each entry with NodeId -1, every permitted group compares its operate code. The
            // product group tests the same Category codes as the content group, so one
            // CategoryPreview entry marks both preview columns when both groups are permitted.
            for (int i = 0; i < roleNodePermissionsList.Count; i++)
            {
                // NodeId -1 marks a grant covering every node; entries for single nodes are
                // handled by SetContent.
                if (roleNodePermissionsList[i].NodeId == -1) //所有节点
                {
                    if (CheckPermission("CategoryInfoManage", ""))
                    {
                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CategoryPreview)
                        {
                            lblNodeContentPreview.Text = cellText;
                            isNodePreviewAll = true;
                        }
                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CategoryInput)
                        {
                            lblNodeContentInput.Text = cellText;
                            isNodeInputAll = true;
                        }
                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CategoryChecked)
                        {
                            lblNodeContentCheck.Text = cellText;
                            isNodeCheckAll = true;
                        }
                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CategoryManage)
                        {
                            lblNodeContentManage.Text = cellText;
                            isNodeManageAll = true;
                        }
                    }
                    if (CheckPermission("CommentManage", ""))
                    {
                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CommentReply)
                        {
                            lblNodeCommentReply.Text = cellText;
                            isChkNodeCommentReplyAll = true;
                        }
                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CommentCheck)
                        {
                            lblNodeCommentCheck.Text = cellText;
                            isChkNodeCommentCheckAll = true;
                        }
                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CommentManage)
                        {
                            lblNodeCommentManage.Text = cellText;
                            isChkNodeCommentManageAll = true;
                        }
                    }
                    if (CheckPermission("ProductManage", ""))
                    {
                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CategoryPreview)
                        {
                            lblNodeShopPreview.Text = cellText;
                            isNodeShopPreviewAll = true;
                        }
                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CategoryInput)
                        {
                            lblNodeShopInput.Text = cellText;
                            isNodeShopInputAll = true;
                        }
                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CategoryChecked)
                        {
                            lblNodeShopCheck.Text = cellText;
                            isNodeShopCheckAll = true;
                        }
                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CategoryManage)
                        {
                            lblNodeShopManage.Text = cellText;
                            isNodeShopManageAll = true;
                        }
                    }
                    if (CheckPermission("NodesManage", ""))
                    {
                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CurrentNodesManage)
                        {
                            lblCurrentNodesManage.Text = cellText;
                            isCurrentNodesManageAll = true;
                        }
                        if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.ChildNodesManage)
                        {
                            lblChildNodesManage.Text = cellText;
                            isChildNodesManageAll = true;
                        }
                    }
                }
            }

            // Cells follow showNodeOrder so they line up with the headers. A group in that list
            // already passed the same permission check when its header was written, so the cell
            // count matches. An empty list splits into one empty string that matches no case and
            // yields no cells.
            foreach (string operateCode in showNodeOrder.Split(','))
            {
                switch (operateCode)
                {
                    case "CategoryInfoManage":
                        if (CheckPermission("CategoryInfoManage", ""))
                        {
                            SetLabelTd(result, lblNodeContentPreview);
                            SetLabelTd(result, lblNodeContentInput);
                            SetLabelTd(result, lblNodeContentCheck);
                            SetLabelTd(result, lblNodeContentManage);
                        }
                        break;
                    case "CommentManage":
                        if (CheckPermission("CommentManage", ""))
                        {
                            SetLabelTd(result, lblNodeCommentReply);
                            SetLabelTd(result, lblNodeCommentCheck);
                            SetLabelTd(result, lblNodeCommentManage);
                        }
                        break;
                    case "ProductManage":
                        if (CheckPermission("ProductManage", ""))
                        {
                            SetLabelTd(result, lblNodeShopPreview);
                            SetLabelTd(result, lblNodeShopInput);
                            SetLabelTd(result, lblNodeShopCheck);
                            SetLabelTd(result, lblNodeShopManage);
                        }
                        break;
                    case "NodesManage":
                        if (CheckPermission("NodesManage", ""))
                        {
                            SetLabelTd(result, lblCurrentNodesManage);
                            SetLabelTd(result, lblChildNodesManage);
                        }
                        break;
                }
            }
        }


        /// <summary>
        /// Writes one row per node that has a NodeDir and skips nodes whose NodeDir is empty. Each
        /// row scans the whole permission list for entries with this NodeId, so the work grows with
        /// nodes times entries.
        /// </summary>
        private void SetContent(StringBuilder result)
        {
            foreach (NodeInfo nodeInfo in iListNodeInfo)
            {
                if (!string.IsNullOrEmpty(nodeInfo.NodeDir))
                {
                    Label lblNodeContentPreview = new Label();
                    Label lblNodeContentInput = new Label();
                    Label lblNodeContentCheck = new Label();
                    Label lblNodeContentManage = new Label();
                    Label lblNodeCommentReply = new Label();
                    Label lblNodeCommentCheck = new Label();
                    Label lblNodeCommentManage = new Label();
                    Label lblNodeShopPreview = new Label();
                    Label lblNodeShopInput = new Label();
                    Label lblNodeShopCheck = new Label();
                    Label lblNodeShopManage = new Label();
                    Label lblCurrentNodesManage = new Label();
                    Label lblChildNodesManage = new Label();


                    // All thirteen labels take the node directory as ID, but as in SetContentAll
                    // only their Text is rendered.
                    lblNodeContentPreview.ID = nodeInfo.NodeDir;
                    lblNodeContentInput.ID = nodeInfo.NodeDir;
                    lblNodeContentCheck.ID = nodeInfo.NodeDir;
                    lblNodeContentManage.ID = nodeInfo.NodeDir;
                    lblNodeCommentReply.ID = nodeInfo.NodeDir;
                    lblNodeCommentCheck.ID = nodeInfo.NodeDir;
                    lblNodeCommentManage.ID = nodeInfo.NodeDir;
                    lblNodeShopPreview.ID = nodeInfo.NodeDir;
                    lblNodeShopInput.ID = nodeInfo.NodeDir;
                    lblNodeShopCheck.ID = nodeInfo.NodeDir;
                    lblNodeShopManage.ID = nodeInfo.NodeDir;
                    lblCurrentNodesManage.ID = nodeInfo.NodeDir;
                    lblChildNodesManage.ID = nodeInfo.NodeDir;

                    //节点
                    result.Append("<tr class='tdbg' align='center'>");
                    result.Append("<td  align='left'>");
                    // GetTreeLine draws the tree prefix from Depth, ParentPath, NextId and Child,
                    // and then the node name is appended as it stands.
                    result.Append(Nodes.GetTreeLine(nodeInfo.Depth, nodeInfo.ParentPath, nodeInfo.NextId, nodeInfo.Child));
                    result.Append(nodeInfo.NodeName);
                    result.Append("</td>");
                    for (int i = 0; i < roleNodePermissionsList.Count; i++)
                    {
                        // Only entries for this node count; each entry can mark at most one column
                        // in each permitted group.
                        if (roleNodePermissionsList[i].NodeId == nodeInfo.NodeId) //当前节点
                        {
                            if (CheckPermission("CategoryInfoManage", ""))
                            {
                                // A node-level grant is marked only when no all-nodes grant has
                                // set the matching flag. An operation granted for all nodes
                                // therefore shows its mark once, in the "all" row, and blank cells
                                // on each node row.
                                if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CategoryPreview && !isNodePreviewAll)
                                {
                                    lblNodeContentPreview.Text = cellText;
                                }
                                if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CategoryInput && !isNodeInputAll)
                                {
                                    lblNodeContentInput.Text = cellText;
                                }
                                if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CategoryChecked && !isNodeCheckAll)
                                {
                                    lblNodeContentCheck.Text = cellText;
                                }
                                if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CategoryManage && !isNodeManageAll)
                                {
                                    lblNodeContentManage.Text = cellText;
                                }
                            }

                            if (CheckPermission("CommentManage", ""))
                            {
                                if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CommentReply
                                    && !isChkNodeCommentReplyAll)
                                {
                                    lblNodeCommentReply.Text = cellText;
                                }
                                if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CommentCheck
                                    && !isChkNodeCommentCheckAll)
                                {
                                    lblNodeCommentCheck.Text = cellText;
                                }
                                if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CommentManage
                                    && !isChkNodeCommentManageAll)
                                {
                                    lblNodeCommentManage.Text = cellText;
                                }
                            }

                            //商品管理
                            if (CheckPermission("ProductManage", ""))
                            {
                                if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CategoryPreview && !isNodeShopPreviewAll)
                                {
                                    lblNodeShopPreview.Text = cellText;
                                }
                                if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CategoryInput && !isNodeShopInputAll)
                                {
                                    lblNodeShopInput.Text = cellText;
                                }
                                if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CategoryChecked && !isNodeShopCheckAll)
                                {
                                    lblNodeShopCheck.Text = cellText;
                                }
                                if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CategoryManage && !isNodeShopManageAll)
                                {
                                    lblNodeShopManage.Text = cellText;
                                }
                            }
                            if (CheckPermission("NodesManage", ""))
                            {
                                if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.CurrentNodesManage && !isCurrentNodesManageAll)
                                {
                                    lblCurrentNodesManage.Text = cellText;
                                }
                                if ((int)roleNodePermissionsList[i].OperateCode == (int)OperateCode.ChildNodesManage && !isChildNodesManageAll)
                                {
                                    lblChildNodesManage.Text = cellText;
                                }
                            }
                        }
                    }

                    // Uses the same column order as the header and the "all" row. The labels are
                    // created fresh for each node, so a mark never carries over to the next row.
                    foreach (string operateCode in showNodeOrder.Split(','))
                    {
                        switch (operateCode)
                        {
                            case "CategoryInfoManage":
                                if (CheckPermission("CategoryInfoManage", ""))
                                {
                                    SetLabelTd(result, lblNodeContentPreview);
                                    SetLabelTd(result, lblNodeContentInput);
                                    SetLabelTd(result, lblNodeContentCheck);
                                    SetLabelTd(result, lblNodeContentManage);
                                }
                                break;
                            case "CommentManage":
                                if (CheckPermission("CommentManage", ""))
                                {
                                    SetLabelTd(result, lblNodeCommentReply);
                                    SetLabelTd(result, lblNodeCommentCheck);
                                    SetLabelTd(result, lblNodeCommentManage);
                                }
                                break;
                            case "ProductManage":
                                if (CheckPermission("ProductManage", ""))
                                {
                                    SetLabelTd(result, lblNodeShopPreview);
                                    SetLabelTd(result, lblNodeShopInput);
                                    SetLabelTd(result, lblNodeShopCheck);
                                    SetLabelTd(result, lblNodeShopManage);
                                }
                                break;
                            case "NodesManage":
                                if (CheckPermission("NodesManage", ""))
                                {
                                    SetLabelTd(result, lblCurrentNodesManage);
                                    SetLabelTd(result, lblChildNodesManage);
                                }
                                break;
                        }
                    }

                    result.Append("</tr>");
                }
            }
        }


        /// <summary>
        /// Builds the topic table the same way ShowNodes builds the node table, with two-column
        /// groups for topic content and topic products. It shows the table through SpecialTr and
        /// LblSpecial only when at least one group header was written.
        /// </summary>
        private void ShowSpecial()
        {
            bool hasPermission = false;
            StringBuilder result = new StringBuilder();

            result.Append("<table class='border' cellspacing='1' cellpadding='0' border='0' width='700px'>");
            result.Append("<tr class='gridtitle' align='center' style='background-color:#449AE8;height:25px;'>");
            result.Append("<td style='width:200px'>专题名</td>");

            // Runs the same mainMenu and subMenu scan as ShowNodes; here only the two topic codes
            // produce columns, and other codes make AppendSpecialTitleTD return false.
            XmlNodeList mainNodeList = xmlDoc.SelectNodes("/menu/channelMenu/mainMenu");
            string operateCode = string.Empty;
            foreach (XmlNode xmlNode in mainNodeList)
            {
                operateCode = GetAttributeValue(xmlNode, "operateCode");
                if (CheckPermission(operateCode, GetAttributeValue(xmlNode, "ShowOnForm"))
                    && AppendSpecialTitleTD(result, operateCode) && hasPermission == false)
                {
                    hasPermission = true;
                }
                XmlNodeList xmlNode1 = xmlNode.SelectNodes("subMenu");
                foreach (XmlNode childXmlNode in xmlNode1)
                {
                    operateCode = GetAttributeValue(childXmlNode, "operateCode");
                    if (CheckPermission(operateCode, GetAttributeValue(childXmlNode, "ShowOnForm"))
                        && AppendSpecialTitleTD(result, operateCode) && hasPermission == false)
                    {
                        hasPermission = true;
                    }
                }
            }
            result.Append("</tr>");


            result.Append("<tr class='tdbg' align='center'>");
            result.Append("<td align='left'><span style='color:red'>所有专题</span></td>");
            // The "all" row comes first so SetContentSpecialAll sets the flags that
            // SetContentSpecial reads.
            SetContentSpecialAll(result);
            result.Append("</tr>");

            SetContentSpecial(result);

            result.Append("</table>");
            if (hasPermission)
            {
                SpecialTr.Visible = true;
                LblSpecial.Text = result.ToString();
            }
        }

        /// <summary>
        /// Writes the two header cells of a topic group once per request and records its code in
        /// showSpecialOrder.
        /// </summary>
        private bool AppendSpecialTitleTD(StringBuilder result, string operateCode)
        {
            bool isTitleTd = false;
            switch (operateCode)
            {
                case "SpecialInfoManage":
                    if (haOperateCode.ContainsKey("SpecialInfoManage") && !DataConverter.CBoolean((haOperateCode["SpecialInfoManage"].ToString())))
                    {
                        result.Append("<td style='width:125px'>专题添加内容");
                        result.Append("</td>");
                        result.Append("<td style='width:125px'>专题内容管理");
                        result.Append("</td>");
                        isTitleTd = true;
                        haOperateCode.Remove("SpecialInfoManage");
                    }
                    break;
                case "ProductSpecialInfoManage":
                    if (haOperateCode.ContainsKey("ProductSpecialInfoManage") && !DataConverter.CBoolean((haOperateCode["ProductSpecialInfoManage"].ToString())))
                    {
                        result.Append("<td style='width:125px'>专题添加商品");
                        result.Append("</td>");
                        result.Append("<td style='width:125px'>专题商品管理");
                        result.Append("</td>");
                        isTitleTd = true;
                        haOperateCode.Remove("ProductSpecialInfoManage");
                    }
                    break;
            }

            // Unlike the node version, this compares the whole list case-insensitively with the
            // new code. With "SpecialInfoManage" stored, adding "ProductSpecialInfoManage" gives
            // "SpecialInfoManage,ProductSpecialInfoManage". Repeats are already stopped by the
            // removed hashtable key.
            if (!String.IsNullOrEmpty(showSpecialOrder) && isTitleTd != false)
            {
                if ((String.Compare(showSpecialOrder, operateCode, true) != 0))
                {
                    showSpecialOrder += "," + operateCode;
                }
            }
            else if (isTitleTd)
            {
                showSpecialOrder = operateCode;
            }

            return isTitleTd;
        }

        /// <summary>
        /// Fills the "all topics" row from entries with SpecialId -1 and sets the four topic All
        /// flags that SetContentSpecial reads. Both groups compare the same SpecialTopicInput and
        /// SpecialTopicManage codes, so one entry can mark a content column and a product column.
        /// </summary>
        private void SetContentSpecialAll(StringBuilder result)
        {
            Label lblSpecialContentInput = new Label();
            Label lblSpecialContentManage = new Label();
            if (CheckPermission("SpecialInfoManage", ""))
            {
                lblSpecialContentInput.ID = "specialContentInput";
                lblSpecialContentManage.ID = "sepcialContentManage";
            }

            //商城
            Label lblSpecialContentShopInput = new Label();
            Label lblSpecialContentShopManage = new Label();
            if (CheckPermission("ProductSpecialInfoManage", ""))
            {
                lblSpecialContentShopInput.ID = "specialContentShopInput";
                lblSpecialContentShopManage.ID = "sepcialContentShopManage";
            }

            for (int i = 0; i < roleSpecialPermissionsInfo.Count; i++)
            {
                // SpecialId -1 marks a grant covering every topic; entries for single topics are
                // handled by SetContentSpecial.
                if (roleSpecialPermissionsInfo[i].SpecialId == -1) //所有专题
                {
                    if (CheckPermission("SpecialInfoManage", ""))
                    {
                        if ((int)roleSpecialPermissionsInfo[i].OperateCode == (int)OperateCode.SpecialTopicInput)
                        {
                            lblSpecialContentInput.Text = cellText;
                            isSpecialInputAll = true;
                        }
                        if ((int)roleSpecialPermissionsInfo[i].OperateCode == (int)OperateCode.SpecialTopicManage)
                        {
                            lblSpecialContentManage.Text = cellText;
                            isSpecialManageAll = true;
                        }
                    }

                    //商品
                    if (CheckPermission("ProductSpecialInfoManage", ""))
                    {
                        if ((int)roleSpecialPermissionsInfo[i].OperateCode == (int)OperateCode.SpecialTopicInput)
                        {
                            lblSpecialContentShopInput.Text = cellText;
                            isSpecialInputShopAll = true;
                        }
                        if ((int)roleSpecialPermissionsInfo[i].OperateCode == (int)OperateCode.SpecialTopicManage)
                        {
                            lblSpecialContentShopManage.Text = cellText;
                            isSpecialManageShopAll = true;
                        }
                    }
                }
            }

            // Columns come out in showSpecialOrder to match the header, and an empty list yields
            // no cells.
            foreach (string operateCode in showSpecialOrder.Split(','))
            {
                switch (operateCode)
                {
                    case "SpecialInfoManage":
                        if (CheckPermission("SpecialInfoManage", ""))
                        {
                            SetLabelTd(result, lblSpecialContentInput);
                            SetLabelTd(result, lblSpecialContentManage);
                        }
                        break;
                    case "ProductSpecialInfoManage":
                        if (CheckPermission("ProductSpecialInfoManage", ""))
                        {
                            SetLabelTd(result, lblSpecialContentShopInput);
                            SetLabelTd(result, lblSpecialContentShopManage);
                        }
                        break;
                }
            }
        }


        /// <summary>
        /// Writes one row per topic, marking grants that an all-topics flag does not already cover.
        /// </summary>
        private void SetContentSpecial(StringBuilder result)
        {
            foreach (SpecialTree specialTree in iListSpecialTree)
            {
                // The tree entry with Id -1 gets no row of its own.
                if (specialTree.Id != -1)
                {
                    // Fresh labels are made for each topic. Their IDs come from GetIdString, but
                    // only their Text reaches the HTML.
                    Label lblSpecialContentInput = new Label();
                    Label lblSpecialContentManage = new Label();

                    //专题
                    lblSpecialContentInput.ID = GetIdString();
                    lblSpecialContentManage.ID = GetIdString();

                    //商品
                    Label lblSpecialContentShopInput = new Label();
                    Label lblSpecialContentShopManage = new Label();

                    lblSpecialContentShopInput.ID = GetIdString();
                    lblSpecialContentShopManage.ID = GetIdString();

                    result.Append("    <tr class='tdbg' align='center'>");
                    result.Append("        <td align='left'>");
                    // TreeLine draws the tree prefix from TreeLineType, and the topic name is
                    // HTML-encoded before insertion.
                    result.Append(Special.TreeLine(specialTree.TreeLineType));
                    result.Append("           " + HttpUtility.HtmlEncode(specialTree.Name));
                    result.Append("        </td>");

                    for (int i = 0; i < roleSpecialPermissionsInfo.Count; i++)
                    {
                        if (roleSpecialPermissionsInfo[i].SpecialId == specialTree.Id) //当前专题
                        {
                            if (CheckPermission("SpecialInfoManage", ""))
                            {
                                // As in SetContent, a topic-level grant is marked only when the
                                // matching all-topics flag is false.
                                if ((int)roleSpecialPermissionsInfo[i].OperateCode == (int)OperateCode.SpecialTopicInput &&
                                    !isSpecialInputAll)
                                {
                                    lblSpecialContentInput.Text = cellText;
                                }
                                if ((int)roleSpecialPermissionsInfo[i].OperateCode == (int)OperateCode.SpecialTopicManage &&
                                    !isSpecialManageAll)
                                {
                                    lblSpecialContentManage.Text = cellText;
                                }
                            }

                            //商品
                            if (CheckPermission("ProductSpecialInfoManage", ""))
                            {
                                if ((int)roleSpecialPermissionsInfo[i].OperateCode == (int)OperateCode.SpecialTopicInput &&
                                    !isSpecialInputShopAll)
                                {
                                    lblSpecialContentShopInput.Text = cellText;
                                }
                                if ((int)roleSpecialPermissionsInfo[i].OperateCode == (int)OperateCode.SpecialTopicManage &&
                                    !isSpecialManageShopAll)
                                {
                                    lblSpecialContentShopManage.Text = cellText;
                                }
                            }
                        }
                    }

                    //根据栏目菜单的显示顺序生成表单区域对应的列
                    foreach (string operateCode in showSpecialOrder.Split(','))
                    {
                        switch (operateCode)
                        {
                            case "SpecialInfoManage":
                                //专题内容权限
                                if (CheckPermission("SpecialInfoManage", ""))
                                {
                                    SetLabelTd(result, lblSpecialContentInput);
                                    SetLabelTd(result, lblSpecialContentManage);
                                }
                                break;
                            case "ProductSpecialInfoManage":
                                if (CheckPermission("ProductSpecialInfoManage", ""))
                                {
                                    SetLabelTd(result, lblSpecialContentShopInput);
                                    SetLabelTd(result, lblSpecialContentShopManage);
                                }
                                break;
                        }
                    }
                    result.Append("    </tr>");
                }
            }
        }

        /// <summary>
        /// Builds an eight-character string from one Random instance. An even draw gives the
        /// character '0' (code 48) plus the draw mod 10; an odd draw gives 'a' (code 97) plus the
        /// draw mod 26.
        /// </summary>
        private string GetIdString()
        {
            int iRandKey;
            char chrRandKey;
            string randKey = "";
            Random random = new Random();
            for (int i = 0; i < 8; i++)
            {
                iRandKey = random.Next();
                // An even number mod 10 is even, so only the digits 0, 2, 4, 6 and 8 appear. An
                // odd number mod 26 is odd, so the letters are b, d, f and so on up to z. For
                // example, 1234 gives '4', and 57 gives 'f', since 57 mod 26 is 5.
                if (iRandKey % 2 == 0)
                {
                    chrRandKey = ((char)(48 + (ushort)(iRandKey % 10)));
                }
                else
                {
                    chrRandKey = ((char)(97 + (ushort)(iRandKey % 26)));
                }
                randKey += chrRandKey;
            }
            return randKey;
        }

        /// <summary>
        /// Appends one table cell holding the label's Text, which is either cellText or empty. An
        /// operation that is not granted thus leaves a blank cell that keeps the columns aligned.
        /// </summary>
        private void SetLabelTd(StringBuilder result, Label objLabel)
        {
            //实时显示用户的权限
            result.Append("        <td>");
            result.Append("           " + objLabel.Text);
            result.Append("        </td>");
        }
    }
}
