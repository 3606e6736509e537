/*
 * Shows one downloadable-file item read-only in the admin area, with its title, size, introduction
 * and every field of its content model. On each request, including postbacks, Page_Load reads
 * GeneralID and InitPage loads the item's row into contentDataTable. InitPage then sets the
 * preview button, permissions, previous/next links and navigation, and binds the model's field
 * list to RptContent. RptContent_ItemDataBound renders each field according to its type. The
 * check, modify and delete click handlers run after this reload and read the same first row, so
 * they assume InitPage has already filled contentDataTable.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Collections.Generic;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Analytics;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.WorkFlow;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;

namespace DradeZo.SiteFactory.WebSite.Admin.Contents
{
    /// <summary>
    /// 文件浏览页。
    /// </summary>
    public class SoftPreview : AdminPage
    {
        #region 控件定义

        /// <summary>
        /// 获取内容表
        /// </summary>
        protected DataTable contentDataTable;

        /// <summary>
        /// 内容ID。
        /// </summary>
        private int m_GeneralId;


        /// <summary>
        /// 地图
        /// </summary>
        protected ExtendedSiteMapPath SmpNavigator;

        /// <summary>
        /// 标题。
        /// </summary>
        protected Literal LitTitle;

        /// <summary>
        /// 文件大小。
        /// </summary>
        protected Literal LitSoftSize;
        /// <summary>
        /// 文件介绍。
        /// </summary>
        protected ExtendedLiteral LitSoftIntro;

        /// <summary>
        /// Bound by InitContent to the field list of the item's model; each item is filled by
        /// RptContent_ItemDataBound, which also hides the item's "Tab" row.
        /// </summary>
        protected Repeater RptContent;

        protected ContentCharge ContentCharge;
        protected ContentSigin ContentSigin;
        /// <summary>
        /// 编辑按钮。
        /// </summary>
        protected ExtendedNodeButton EBtnModify;
        /// <summary>
        /// 删除按钮。
        /// </summary>
        protected ExtendedNodeButton EBtnDelete;
        /// <summary>
        /// 审核按钮
        /// </summary>
        protected ExtendedNodeButton EBtnCheck;

        /// <summary>
        /// 查看前台信息按钮。
        /// </summary>
        protected Button ShowDownstageContent;

        /// <summary>
        /// 上一信息链接
        /// </summary>
        protected HyperLink LnkGetPrevInfo;

        /// <summary>
        /// 下一信息链接
        /// </summary>
        protected HyperLink LnkGetNextInfo;

        /// <summary>
        /// 信息评论管理
        /// </summary>
        protected CommentManage CommentManage;

        #endregion
        /// <summary>
        /// 自定义table的Id
        /// </summary>
        protected StringBuilder arrTrs0 = new StringBuilder();

        #region 初始化
        /// <summary>
        /// 初始化。
        /// </summary>
        /// <param name="sender">引发事件的对象。</param>
        /// <param name="e">包含事件数据的 <see cref="T:System.EventArgs" />。</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Read on every request, postbacks included, so the click handlers act on the same
            // item the page was loaded for.
            m_GeneralId = RequestInt32("GeneralID");
            InitPage();
        }


        /// <summary>
        /// 初始化后台内容页面
        /// </summary>
        private void InitPage()
        {
            //保存超链接
            if (Request.UrlReferrer != null)
            { ViewState["UrlReferrer"] = Request.UrlReferrer.ToString(); }

            //读取内容
            contentDataTable = ContentManage.GetContentDataById(m_GeneralId);
            //判断是否为空
            if (contentDataTable == null || contentDataTable.Rows.Count == 0)
            {
                // Everything below reads Rows[0], so the rest of the page depends on this lookup
                // returning at least one row.
                WriteErrMsg("<li>指定项目不存在！</li>");
            }

            //前台预览
            if (GetValue("Status") == "99")
            {
                // The front-end preview is enabled only when the item's Status column is "99", the
                // same value the check logic below grants super admins; for item 42 the script
                // gets BasePath + "Item/42.aspx".
                ShowDownstageContent.Attributes.Add("OnClick", "ShowDownstageContent('" + BasePath + "Item/" + m_GeneralId + ".aspx')");
            }
            else
            {
                ShowDownstageContent.Enabled = false;
            }

            //初始化模型
            InitContent();

            // Title, size and introduction are copied from the first row with surrounding white
            // space removed.
            LitTitle.Text = contentDataTable.Rows[0]["Title"].ToString().Trim();
            LitSoftSize.Text = contentDataTable.Rows[0]["SoftSize"].ToString().Trim();
            LitSoftIntro.Text = contentDataTable.Rows[0]["SoftIntro"].ToString().Trim();


            //是否显示编辑和删除按钮
            int nodeId = DataConverter.CLng(contentDataTable.Rows[0]["NodeId"]);
            // Super admins skip this whole block, so their modify and delete buttons stay enabled
            // and no browse check is made.
            if (!PEContext.Current.Admin.IsSuperAdmin)
            {
                bool hasPermission = false;
                // The role's node id for modify rights is fetched once and handed to the
                // parent-node permission check below.
                string roleNodeId = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.文件修改管理);
                if (nodeId > 0)
                {
                    NodeInfo node = Nodes.GetCacheNodeById(nodeId);
                    // The node comes from the node cache; IsNull marks a node id with no cached
                    // entry.
                    if (node.IsNull) { WriteErrMsg("当前栏目不存在，可能被删除了请返回！"); }

                    // Viewing needs browse rights on the item's own node, while modify rights are
                    // judged from the node together with its parents through roleNodeId.
                    if (!RolePermissions.AccessCheckNodePermission(OperateCode.文件浏览, node.NodeId))
                    {
                        WriteErrMsg("您没有查看该信息的权限！");
                    }

                    hasPermission = RolePermissions.AccessCheckNodeParentPermission(OperateCode.文件修改管理, node, roleNodeId);
                }
                else
                {
                    // Items whose node id is zero or less have their modify right checked against
                    // node -1.
                    hasPermission =
                        RolePermissions.AccessCheckNodePermission(OperateCode.文件修改管理,
                                                                   DataConverter.CLng(-1));
                }
                // This only disables the buttons; EBtnModify_Click and EBtnDelete_Click check the
                // permission again when clicked.
                if (!hasPermission)
                {
                    EBtnModify.Enabled = false;
                    EBtnDelete.Enabled = false;
                }
            }

            #region 上一信息，下一信息

            // Neighbours are looked up within the same node; the link uses the preview page of the
            // neighbour's own model, so a neighbour of another model opens its own preview page
            // with ?GeneralID= and its id.
            CommonModelInfo prevInfo = ContentManage.GetPrevInfo(nodeId, m_GeneralId);
            if (!prevInfo.IsNull)
            {
                LnkGetPrevInfo.Text = prevInfo.Title;
                LnkGetPrevInfo.NavigateUrl = ModelManager.GetModelInfoById(prevInfo.ModelId)
                                             .PreviewInfoFilePath + "?GeneralID=" + prevInfo.GeneralId;
            }
            else
            {
                // With no neighbour the link shows "没有了" and is given no NavigateUrl.
                LnkGetPrevInfo.Text = "没有了";
            }

            CommonModelInfo nextInfo = ContentManage.GetNextInfo(nodeId, m_GeneralId);
            if (!nextInfo.IsNull)
            {
                LnkGetNextInfo.Text = nextInfo.Title;
                LnkGetNextInfo.NavigateUrl = ModelManager.GetModelInfoById(nextInfo.ModelId)
                                             .PreviewInfoFilePath + "?GeneralID=" + nextInfo.GeneralId;
            }
            else
            {
                LnkGetNextInfo.Text = "没有了";
            }

            #endregion



            //加入导航
            SmpNavigator.AdditionalNode = Nodes.ShowNodeNavigation(nodeId);
            // The root-node prefix text is removed from the navigation string only when a
            // navigation string was returned.
            if (!string.IsNullOrEmpty(SmpNavigator.AdditionalNode))
            {
                SmpNavigator.AdditionalNode = SmpNavigator.AdditionalNode.Replace("根节点 >>", "");
            }
            // The check button is set only on the first request; on postback its text and
            // CommandArgument come back from view state, which is what EBtnCheck_Click reads.
            if (!Page.IsPostBack)
            {
                #region  屏蔽审核按钮
                // The node's workflow id, together with the admin's roles, selects the flow step
                // this admin may act on.
                int workFlowId = Nodes.GetNodeWorkFlowId(nodeId);
                string roles = PEContext.Current.Admin.Roles;
                //得到流程
                FlowProcessInfo info = FlowProcess.GetFlowProcessByRoles(workFlowId, roles);
                //得到审核
                int showPassButton = 0;

                //超级管理员/栏目WorkflowID==-1:信息直接审核通过
                if (PEContext.Current.Admin.IsSuperAdmin ||  workFlowId == -1)
                {
                    // 99 is the passing status given when no workflow step applies: for super
                    // admins or nodes whose workflow id is -1.
                    showPassButton = 99;
                }
                else if (!info.IsNull)
                {
                    // Otherwise the passing status comes from the flow step that matches the
                    // admin's roles.
                    showPassButton = info.PassActionStatus;
                }
                else
                {
                    // With no matching step the button is hidden; showPassButton stays 0, so the
                    // else branch below still sets the hidden button to cancel.
                    EBtnCheck.Visible = false;
                }

                // The button passes only when it would raise the status. For example, with
                // showPassButton 99 and item status 0 it passes to 99; if the item is already 99
                // it becomes "取消审核" with argument 0.
                if (showPassButton > 0 && showPassButton > DataConverter.CLng(contentDataTable.Rows[0]["Status"]))
                {
                    EBtnCheck.CommandArgument = showPassButton.ToString();
                    EBtnCheck.Text = "审核通过";
                }
                else
                {
                    EBtnCheck.CommandArgument = "0";
                    EBtnCheck.Text = "取消审核";
                }

                #endregion
            }
        }



        #endregion

        #region 事件处理

        /// <summary>
        /// 审核信息
        /// </summary>
        protected void EBtnCheck_Click(object sender, EventArgs e)
        {
            // The sender is the check button itself; its CommandArgument carries the status chosen
            // in InitPage.
            ExtendedNodeButton ebtnCheck = (ExtendedNodeButton)sender;
            if (ebtnCheck != null)
            {
                // The argument is either the target passing status or 0 for cancelling.
                int checkStatus = DataConverter.CLng(((Button)ebtnCheck).CommandArgument); //获得审核状态码
                // On success the admin is sent back to the content list of the item's node.
                if (ContentManage.UpdateStatus(m_GeneralId, checkStatus))
                {
                    WriteSuccessMsg("<li>审核操作成功！</li>",
                                    "ContentManage.aspx?NodeID=" + contentDataTable.Rows[0]["NodeId"]);
                }
                else
                {
                    WriteErrMsg("<li>审核操作失败！</li>");
                }
            }
        }

        #endregion

        /// <summary>
        /// 内容条目绑定。
        /// </summary>
        protected void InitContent()
        {
            //初始化绑定
            IList<FieldInfo> fieldInfoArray = Field.GetFieldList(DataConverter.CLng(contentDataTable.Rows[0]["ModelID"].ToString()), false);

            // The list comes from the item's ModelID column, so the rows shown follow that model's
            // field definitions.
            RptContent.DataSource = fieldInfoArray;

            RptContent.DataBind();
        }

        /// <summary>
        /// 取值
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        protected string GetValue(string col)
        {
            // Returns the named column of the first row, trimmed; used by InitPage for Status and
            // available to the page markup. A missing column makes DataRow's indexer throw.
            return contentDataTable.Rows[0][col].ToString().Trim();
        }

        #region 获取值并且处理

        /// <summary>
        /// Builds a file address from a column: the value is URL-encoded and resolved against the
        /// site's upload directory by Utility.ConvertAbsolutePath.
        /// </summary>
        protected string GeturlValue(string col)
        {
            string str0 = DataSecurity.UrlEncode(contentDataTable.Rows[0][col].ToString());
            // An empty column yields the nopic.gif path under UploadFiles beneath the physical
            // application path.
            if (string.IsNullOrEmpty(str0)) { return Request.PhysicalApplicationPath + "//UploadFiles//nopic.gif"; }

            // The base is the site's virtual path plus the upload directory with a trailing slash,
            // for example "/" followed by "UploadFiles/".
            string value1 = SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.SiteOption.UploadDir);
            return Utility.ConvertAbsolutePath(value1, str0);
        }
        /// <summary>
        /// GetDownloadurl
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        protected string GetDownloadurl(string col)
        {
            StringBuilder str0 = new StringBuilder();
            // The column holds entries separated by "$$$", each written as "name|address"; empty
            // entries are dropped, so an empty column returns an empty string.
            string[] arrlist = contentDataTable.Rows[0][col.Trim()].ToString().Split(new string[]{"$$$"}, StringSplitOptions.RemoveEmptyEntries);
            string urladd="";
            foreach (string arr in arrlist)
            {
                string[] arrTemp = arr.Split(new char[] { '|' });
                // Each entry starts with its name followed by a full-width colon.
                str0.Append(arrTemp[0] + "：");

                // The part after the first '|' is URL-encoded; an entry with no '|' gets an empty
                // address.
                urladd = arrTemp.Length > 1 ? DataSecurity.UrlEncode(arrTemp[1],true) : string.Empty;
        
                // An address is treated as relative when it is empty, starts with "/", or has
                // "://" missing or at the very start. For example, "soft/a.zip" becomes BasePath +
                // UploadDir + "/soft/a.zip".
                if (string.IsNullOrEmpty(urladd) || urladd.StartsWith("/", StringComparison.Ordinal) || urladd.IndexOf("://", StringComparison.Ordinal)<=0)
                {
                   str0.Append("<a href='" + BasePath + SiteConfig.SiteOption.UploadDir + "/" + urladd + "' target='_blank'>" + urladd + "</a>");
                
                }
                else
                {
                    // An address with "://" after its first character is linked as it stands.
                    str0.Append("<a href='" + urladd + "' target='_blank'>" + urladd + "</a>");
                }
                // Each entry ends with a line break, so several download addresses appear one per
                // line.
                str0.Append("<br/>"); 
            }
            return str0.ToString();
        }

        #endregion
        #region 内容条目绑定
        /// <summary>
        /// 内容条目绑定。
        /// </summary>
        /// <param name="sender">引发事件的对象。</param>
        /// <param name="e">包含事件数据的  <see cref="T:System.Web.UI.WebControls.RepeaterItemEventArgs" />。</param>
        protected void RptContent_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            //判断数据行的类型
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                // DataItem is the FieldInfo for this row of the bound field list.
                FieldInfo item = e.Item.DataItem as FieldInfo;
                //检测，初始化tab
                InitTabByFieldType(e,item);
                // Both controls come from the item template; BeginTag or Text on the literal
                // receives the rendered value below.
                ExtendedLiteral literalObj = ((ExtendedLiteral)(e.Item.FindControl("LitContentText")));
                Panel pnlContent = ((Panel)(e.Item.FindControl("PnlContent")));
                string fieldValue = "";

                // A region value is stored in four columns, FieldName_Country, _Province, _City
                // and _Area. They are joined with commas and formatted by InitRegionTypeValue
                // using the mode in Settings[1], or 3 when that setting cannot be read.
                if (item.FieldType == FieldType.Region)
                {
                    string areavalue = contentDataTable.Rows[0][item.FieldName + "_Country"] + "," + contentDataTable.Rows[0][item.FieldName + "_Province"] + "," + contentDataTable.Rows[0][item.FieldName + "_City"] + "," + contentDataTable.Rows[0][item.FieldName + "_Area"];
                    fieldValue = InitRegionTypeValue(areavalue, DataConverter.CLng(item.Settings[1], 3)
                                                    );
                }
                else
                {
                    fieldValue = contentDataTable.Rows[0][item.FieldName].ToString();
                }
                // For a decimal list the raw column value is read again and passed through
                // ReplaceDoubleChar with '|' and ' ' before display.
                if (item.FieldType == FieldType.DecimalList)//参数列表需要替换
                {
                    fieldValue = StringHelper.ReplaceDoubleChar(contentDataTable.Rows[0][item.FieldName].ToString(),  '|', ' ');
                }



                switch (item.FieldType)
                {
                    // Attachment fields put the stored value straight into BeginTag.
                    case FieldType.SoftAttachment:
                        literalObj.BeginTag = fieldValue;
                        break;
               
                    case FieldType.Topic:
                        // A topic field stores a node id, which is shown as that node's navigation
                        // path.
                        literalObj.BeginTag = Nodes.ShowNodeNavigation(DataConverter.CLng(fieldValue));
                        break;

                    case FieldType.Iframe:
                        // Iframe fields are shown by embedding ContentPreview.aspx for this item,
                        // with the URL-encoded field name and a fixed 650 by 500 frame.
                        literalObj.BeginTag = "<iframe marginwidth='0' marginheight='0' frameborder='0' name='ContentPreview' width='650px' height='500px' src='ContentPreview.aspx?GeneralID=" + m_GeneralId + "&fieldName=" + Server.UrlEncode(item.FieldName) + "'></iframe>";
                        break;
                    case FieldType.Special:
                        // The item's special ids come back as one comma-separated string; each id
                        // becomes one line reading "category>>special", with both names
                        // HTML-encoded.
                        Literal literal = new Literal();
                        StringBuilder specialInfoSB = new StringBuilder();
                        
                        if (m_GeneralId > 0)
                        {
                            string specialInfoIds = Special.GetSpecialInfoIds(m_GeneralId);
                            foreach (string specialId in specialInfoIds.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries))
                            {
                                SpecialInfo specialInfo = Special.GetSpecialInfoById(DataConverter.CLng(specialId));
                                SpecialCategoryInfo categoryInfo = Special.GetSpecialCategoryInfoById(specialInfo.SpecialCategoryId);
                                specialInfoSB.Append("\n<span>");
                                specialInfoSB.Append(DataSecurity.HtmlEncode(categoryInfo.SpecialCategoryName) + ">>" + DataSecurity.HtmlEncode(specialInfo.SpecialName));
                                specialInfoSB.Append("<br /></span>");
                            }
                        }
                        // When the item belongs to no special, or has no positive id, a single
                        // "无专题" line is shown instead.
                        if (specialInfoSB.Length <= 0)
                        {
                            specialInfoSB.Append("<span id='SpecialSpanId0'>无专题<br /></span>");
                        }
                        literalObj.BeginTag = "<div style=\"margin: 0; padding: 0; float: left;\">" + specialInfoSB.ToString() + "</div>";
                        pnlContent.Controls.Add(literal);
                        break;
                    case FieldType.OtherNodes:
                        Literal literalOtherNode = new Literal();
                        StringBuilder otherNodeSB = new StringBuilder();
                     
                        if (m_GeneralId > 0)
                        {
                            // Every other node the item is also published in is shown with its
                            // full navigation from the root, one per line.
                            IList<CommonModelInfo> otherNodeInfoList = ContentManage.GetInfoList(m_GeneralId);
                            foreach (CommonModelInfo commonModelInfo in otherNodeInfoList)
                            {
                                otherNodeSB.Append("<span>");
                                otherNodeSB.Append(Nodes.ShowNodesAndRootNavigation(commonModelInfo.NodeId));
                                otherNodeSB.Append("<br /></span>");
                            }
                        }
                        // An empty list, or a GeneralID of zero or less, shows "无其它节点".
                        if (otherNodeSB.Length <= 0)
                        {
                            otherNodeSB.Append("<span>无其它节点<br /></span>");
                        }
                        literalObj.BeginTag = "<div style=\"margin: 0; padding: 0; float: left;\">" + otherNodeSB.ToString() + "</div>";
                        pnlContent.Controls.Add(literalOtherNode);
                        break;
                    case FieldType.Status:
                        // Status fields store a numeric code, which is turned into its status
                        // name.
                        literalObj.Text = Status.GetStatusNameByStatusCode(DataConverter.CLng(fieldValue));
                        break;
                   
                    case FieldType.Boolean:
                        // Boolean fields are shown as 是 or 否 from DataConverter.CBoolean.
                        if (DataConverter.CBoolean(fieldValue))
                        {
                            literalObj.Text = "是";
                        }
                        else
                        {
                            literalObj.Text = "否";
                        }
                        break;

                    default:
                        // All other field types show the stored column value unchanged.
                        literalObj.Text = fieldValue;

                        break;
                }
            }
        }

        #endregion

        #region 编辑、删除操作
        /// <summary>
        /// 编辑按钮。
        /// </summary>
        /// <param name="sender">引发事件的对象。</param>
        /// <param name="e">包含事件数据的 <see cref="T:System.EventArgs" />。</param>
        protected void EBtnModify_Click(object sender, EventArgs e)
        {
            // Modify permission on the item's node is checked again at click time, whatever state
            // the button was in.
            RolePermissions.BusinessAccessCheck(OperateCode.文件修改管理,                                                //权限判断
             DataConverter.CLng(contentDataTable.Rows[0]["NodeId"]));
            StringBuilder uriBuilder = new StringBuilder();
            // Shop models are edited in the product page; every other model type uses
            // Content.aspx.
            switch (ModelManager.GetModelInfoById(DataConverter.CLng(contentDataTable.Rows[0]["ModelID"].ToString())).ModelType)
            {
                case ModelType.Shop:
                    uriBuilder.Append("../shop/Product.aspx");
                    break;

                default:
                    uriBuilder.Append("Content.aspx");
                    break;
            }

            // The query identifies the item completely. For example, node 5, item 42, model 3 and
            // link type 0 give
            // Content.aspx?Action=Modify&NodeID=5&GeneralID=42&ModelID=3&LinkType=0.
            uriBuilder.Append("?Action=Modify&NodeID=");
            uriBuilder.Append(contentDataTable.Rows[0]["NodeId"].ToString());
            uriBuilder.Append("&GeneralID=");
            uriBuilder.Append(m_GeneralId.ToString());
            uriBuilder.Append("&ModelID=");
            uriBuilder.Append(contentDataTable.Rows[0]["ModelID"].ToString());
            uriBuilder.Append("&LinkType=");
            uriBuilder.Append(contentDataTable.Rows[0]["LinkType"].ToString());
            BasePage.ResponseRedirect(uriBuilder.ToString());
        }

        /// <summary>
        /// 删除按钮。
        /// </summary>
        /// <param name="sender">引发事件的对象。</param>
        /// <param name="e">包含事件数据的 <see cref="T:System.EventArgs" />。</param>
        protected void EBtnDelete_Click(object sender, EventArgs e)
        {
            // Deleting needs the same modify permission on the node as editing does.
            RolePermissions.BusinessAccessCheck(OperateCode.文件修改管理,                                                //权限判断
                                                    DataConverter.CLng(
                                                        contentDataTable.Rows[0]["NodeId"]));
            // Deleting only sets the item's status to -3; the row itself is not removed here.
            if (ContentManage.UpdateStatus(m_GeneralId, -3)) //删除为单条更新状态信号
            {
                WriteSuccessMsg("<li>删除成功！</li>", "ContentManage.aspx?NodeID=" + contentDataTable.Rows[0]["NodeId"]);
            }
            else
            {
                WriteErrMsg("<li>删除失败！</li>");
            }
        }
        #endregion

        #region InitTabByFieldType自定义方法初始化各种tab
        /// <summary>
        /// 自定义方法初始化各种tab
        /// </summary>
        /// <param name="e"></param>
        /// <param name="fieldInfo"></param>
        private void InitTabByFieldType(RepeaterItemEventArgs e, FieldInfo fieldInfo)
        {
            // Each field row is hidden, and its client id is added to arrTrs0 as a quoted,
            // comma-separated list in field order, for example "a","b".
            HtmlTableRow tabObj = (HtmlTableRow)e.Item.FindControl("Tab");//生成的html自定义分组，单选级联
            //默认关闭所有tab
            tabObj.Style.Add("display", "none");
            // Only the first id is written without a leading comma.
            if (arrTrs0.Length == 0)
            {
                arrTrs0.Append("\"" + tabObj.ClientID + "\"");
            }
            else
            {
                arrTrs0.Append(",\"" + tabObj.ClientID + "\"");
            }
        }
        #endregion

        #region  处理省市区值
        /// <summary>
        /// 处理省市区值
        /// </summary>
        /// <param name="fieldValue"></param>
        /// <param name="m_Mode"></param>
        /// <returns></returns>
        private string InitRegionTypeValue(string fieldValue, int m_Mode)
        {
            //3：前台显示形式-国>省>市>县
            string[] reginarr = fieldValue.Split(new char[] {','});

            // The value is split on commas into country, province, city and area, and the chosen
            // parts are joined with no separator. Modes 1 to 3 start from the country, modes 4 and
            // 5 start from the province, and any other mode gives city plus area; for "A,B,C,D"
            // mode 4 gives "BC".
            if (m_Mode == 1)
                    return reginarr[0] + reginarr[1];

            if (m_Mode == 2)
                return reginarr[0] + reginarr[1] + reginarr[2];
            if (m_Mode == 3)
                return reginarr[0] + reginarr[1] + reginarr[2] +
                       reginarr[3];

            if (m_Mode == 4)
                    return reginarr[1] + reginarr[2];

            if (m_Mode == 5)
                    return reginarr[1] + reginarr[2] + reginarr[3];
            else
                return reginarr[2] + reginarr[3];
        }
        #endregion

    }
}
