/*
 * Shows one content record to an administrator, chosen by the GeneralID query value, and sets up
 * the page's action buttons. Page_Load loads the record's data table and stores the id in fields.
 * Only then does it call InitPage, which picks which tabs to show from the content model and sets
 * up the workflow check button. InitPage then binds the field repeater, and
 * RptContent_ItemDataBound turns each field into display HTML using that same table row. The
 * button handlers change the record's status, delete it or redirect to the edit page, all keyed on
 * the stored id.
 */
namespace DradeZo.SiteFactory.WebSite.Admin.Contents
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Web.UI.WebControls;
    using DradeZo.Framework.Common;
    using DradeZo.Framework.Components;
    using DradeZo.Framework.Controls;
    using DradeZo.SiteFactory.Bll.AccessManage;
    using DradeZo.SiteFactory.Bll.CommonModel;
    using DradeZo.SiteFactory.Bll.Contents;
    using DradeZo.SiteFactory.Enumerations;
    using DradeZo.SiteFactory.ExtendedControls;
    using DradeZo.SiteFactory.Model;
    using DradeZo.SiteFactory.Model.CommonModel;
    using DradeZo.SiteFactory.Model.Contents;
    using DradeZo.SiteFactory.Web.UI;
    using DradeZo.SiteFactory.WebSite.Controls;
    using System.Text;
    using System.Web.UI.HtmlControls;

    /// <summary>
    /// Every method reads only row 0 of contentDataTable as the record being viewed, so the table
    /// must be loaded before any of them run.
    /// </summary>
    public class ContentView : AdminPage
    {
        /// <summary>
        /// Filled in Page_Load from the GeneralID query value. InitPage rejects it when it is null
        /// or has no rows.
        /// </summary>
        protected DataTable contentDataTable;
        /// <summary>
        /// Set by InitPage when the record's model is a shopping model. IsShow reads it to build an
        /// inline style.
        /// </summary>
        private bool m_IsEshop;
        private int m_GeneralId;
        protected string Path = "";

        protected ExtendedSiteMapPath SmpNavigator;
        protected HtmlTableCell TabTitle5;
        protected HtmlTableCell TabTitle6;
        protected Repeater RptContent;
        protected ContentCharge ContentCharge;
        protected Label LblSigninType;
        protected Label LblPriority;
        protected Label LblEndTime;
        protected Label LblStatus;
        protected Repeater RptSigninLog;
        protected ExtendedNodeButton EBtnModify;
        protected ExtendedNodeButton EBtnDelete;
        protected ExtendedNodeButton EBtnCheck;
        protected Button ShowDownstageContent;
        protected ExtendedNodeButton EBtnClear;
        protected ExtendedNodeButton EbtnBack;
        protected HyperLink LnkGetPrevInfo;
        protected HyperLink LnkGetNextInfo;
        protected CommentManage CommentManage;

        #region 辅助技术

        /// <summary>
        /// Comma-separated, double-quoted client ids of the field rows whose FieldLevel is not 1,
        /// filled one item at a time during repeater binding. These fields are protected, so the
        /// page's markup can read them.
        /// </summary>
        protected StringBuilder arrTrs0 = new StringBuilder();
        /// <summary>
        /// Same format as arrTrs0, but only for rows with FieldLevel 1; those rows are also hidden
        /// when they are bound.
        /// </summary>
        protected StringBuilder arrTrs1 = new StringBuilder();

        #endregion

        #region 事件处理程序

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing or non-numeric GeneralID value becomes whatever RequestInt32 returns for
            // it; the table lookup below then decides whether a record exists.
            m_GeneralId = RequestInt32("GeneralID");
            contentDataTable = ContentManage.GetContentDataById(m_GeneralId);

            // InitPage checks for an empty table before the next line reads Rows[0], so this call
            // has to stay first.
            InitPage();
            int nodeId = DataConverter.CLng(contentDataTable.Rows[0]["NodeId"]);

            NodeInfo nodeInfo = Nodes.GetCacheNodeById(nodeId);
            if (nodeInfo.IsNull)
            {
                this.WriteErrMsg("当前栏目不存在，可能被删除了请返回！");
            }

            CommonModelInfo contentInfo = ContentManage.GetCommonModelInfoById(m_GeneralId);
            // The downstage preview button is wired only when the record's Status column reads
            // exactly "99". GetValue returns an empty string if the column is absent, which
            // disables the button.
            if (GetValue("Status") == "99")
            {
                ShowDownstageContent.Attributes.Add("OnClick", "ShowDownstageContent('" + PagePath.GetInfoPath(contentInfo.InputTime, contentInfo.GeneralId, contentInfo.PinyinTitle, nodeInfo, nodeInfo.EnableSubDomain, string.Empty, false) + "')");
            }
            else
            {
                ShowDownstageContent.Enabled = false;
            }

            // Only these two handlers are attached in code, and on every request, so the buttons
            // still raise Click on postback. The other handlers are protected and are not attached
            // here.
            EBtnClear.Click += new EventHandler(EBtnClear_Click);
            EbtnBack.Click += new EventHandler(EbtnBack_Click);

            //权限验证
            bool has = false;
            string nodeId2;
            // Super administrators skip this block, so the button states set by InitPage and the
            // markup stay as they are.
            if (PEContext.Current.Admin.IsSuperAdmin == false)
            {
                has = false;
                nodeId2 = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.Content_001005_050);
                // A record with a positive node id needs permission 020 on that node. After that,
                // has comes from the parent-permission check against the role's node id. Otherwise
                // has comes from a global 050 check with node -1.
                if (nodeId > 0)
                {
                    if (RolePermissions.AccessCheckNodePermission(OperateCode.Content_001005_020, nodeInfo.NodeId) == false)
                    {
                        this.WriteErrMsg("您没有查看该信息的权限！");
                    }
                    has = RolePermissions.AccessCheckNodeParentPermission(OperateCode.Content_001005_050, nodeInfo, nodeId2);
                }
                else
                {
                    has = RolePermissions.AccessCheckNodePermission(OperateCode.Content_001005_050, -1);
                }

                // Without permission 050, delete is switched off. Modify and check stay enabled
                // for the record's own inputer; anyone else gets them only through node
                // permissions 050 and 040.
                if (!has)
                {
                    if (contentInfo.Inputer == PEContext.Current.Admin.UserName)
                    {
                        EBtnModify.Enabled = true;
                    }
                    else
                    {
                        EBtnModify.Enabled = RolePermissions.AccessCheckNodePermission(OperateCode.Content_001005_050, contentInfo.NodeId) == true;
                    }

                    EBtnDelete.Enabled = false;

                    if (contentInfo.Inputer == PEContext.Current.Admin.UserName)
                    {
                        EBtnCheck.Enabled = true;
                    }
                    else
                    {
                        EBtnCheck.Enabled = RolePermissions.AccessCheckNodePermission(OperateCode.Content_001005_040, contentInfo.NodeId) == true;
                    }
                }
            }

            string nodeNavigation = Nodes.ShowNodeNavigation(nodeId);
            if (!string.IsNullOrEmpty(nodeNavigation))
            {
                // Removes the root prefix from the navigation trail. For example, "根节点 >>News
                // >>Sports" becomes "News >>Sports".
                SmpNavigator.CurrentNode = nodeNavigation.Replace("根节点 >>", "");
                SmpNavigator.AdditionalNode = "查看内容";
            }

            // The neighbouring records in the same node link to their model's preview page. For
            // example, "PreviewPath?GeneralID=41" is built from that model's PreviewInfoFilePath
            // plus the neighbour's id.
            CommonModelInfo commonModelInfo = ContentManage.GetPrevInfo(nodeId, m_GeneralId);
            if (!commonModelInfo.IsNull)
            {
                LnkGetPrevInfo.Text = commonModelInfo.Title;
                LnkGetPrevInfo.NavigateUrl = ModelManager.GetModelInfoById(commonModelInfo.ModelId).PreviewInfoFilePath + "?GeneralID=" + commonModelInfo.GeneralId.ToString();
            }
            else
            {
                // When there is no neighbour, the link gets the placeholder text but no
                // NavigateUrl.
                LnkGetPrevInfo.Text = "没有了";
            }

            CommonModelInfo nextcommonModelInfo = ContentManage.GetNextInfo(nodeId, m_GeneralId);
            if (!nextcommonModelInfo.IsNull)
            {
                LnkGetNextInfo.Text = nextcommonModelInfo.Title;
                LnkGetNextInfo.NavigateUrl = ModelManager.GetModelInfoById(nextcommonModelInfo.ModelId).PreviewInfoFilePath + "?GeneralID=" + nextcommonModelInfo.GeneralId.ToString();
            }
            else
            {
                LnkGetNextInfo.Text = "没有了";
            }
        }

        private void InitPage()
        {
            // Drops the application path when the site runs at the root, so joining it below
            // doesn't produce a double slash. Url.Authority includes the port when the port is not
            // the default one.
            Path = Page.Request.ApplicationPath.Equals("/") ? string.Empty : Page.Request.ApplicationPath;
            Path = Page.Request.Url.Scheme + "://" + Page.Request.Url.Authority + Path;

            // The referring URL is saved into ViewState only when the browser sent one, so the key
            // is absent otherwise.
            if (Request.UrlReferrer != null)
            {
                this.ViewState["UrlReferrer"] = Request.UrlReferrer.ToString();
            }

            if (contentDataTable == null || contentDataTable.Rows.Count == 0)
            {
                this.WriteErrMsg("<li>指定项目不存在！</li>");
            }

            int nodeId = DataConverter.CLng(contentDataTable.Rows[0]["NodeId"]);

            ModelInfo modelInfo = ModelManager.GetModelInfoById(DataConverter.CLng(contentDataTable.Rows[0]["ModelID"].ToString()));
            // Shopping models hide the TabTitle5 tab and skip sign-in setup entirely. Other models
            // hide TabTitle5 when charging is off, hide TabTitle6 when sign-in is off, and still
            // call InitSigin, which does nothing when sign-in is disabled.
            if (modelInfo.ModelType == ModelType.Shopping)
            {
                m_IsEshop = true;
                TabTitle5.Style.Add("display", "none");
            }
            else
            {
                m_IsEshop = false;
                if (modelInfo.EnableCharge == false)
                {
                    TabTitle5.Style.Add("display", "none");
                }

                if (modelInfo.EnableSignIn == false)
                {
                    TabTitle6.Style.Add("display", "none");
                }

                InitSigin(m_GeneralId, modelInfo.EnableSignIn);
            }

            // The check button text, its argument and which buttons are visible are set only on
            // the first request. On postbacks these values come back from ViewState.
            if (!Page.IsPostBack)
            {
                int workFlowId = Nodes.GetNodeWorkFlowId(nodeId);
                string roles = PEContext.Current.Admin.Roles;
                FlowProcessInfo flowProcessInfo = FlowProcess.GetFlowProcessByRoles(workFlowId, roles);

                // The target status stays 0 when the admin has no step in the node's workflow. In
                // that case the check button is hidden and ends up as the "cancel" variant below.
                int passActionStatus = 0;
                // A workflow id of -1 is handled like super admin, giving a target status of 99.
                if (PEContext.Current.Admin.IsSuperAdmin || workFlowId == -1)
                {
                    passActionStatus = 99;
                }
                else if (flowProcessInfo.IsNull == false)
                {
                    passActionStatus = flowProcessInfo.PassActionStatus;
                }
                else
                {
                    EBtnCheck.Visible = false;
                }

                // The button approves only when the target status is above the record's current
                // one. For example, target 99 with Status 0 gives CommandArgument "99"; target 99
                // with Status 99 gives "0" and the cancel text.
                if ((passActionStatus > 0) && (passActionStatus > DataConverter.CLng(contentDataTable.Rows[0]["Status"])))
                {
                    EBtnCheck.CommandArgument = passActionStatus.ToString();
                    EBtnCheck.Text = "审核通过";
                }
                else
                {
                    EBtnCheck.CommandArgument = "0";
                    EBtnCheck.Text = "取消审核";
                }

                // Status -3 is the value EBtnDelete_Click writes. Such a record shows only the
                // restore and permanent-delete buttons; any other status shows only the normal
                // buttons.
                if (DataConverter.CLng(contentDataTable.Rows[0]["Status"]) == -3)
                {
                    EBtnModify.Visible = false;
                    EBtnDelete.Visible = false;
                    EBtnCheck.Visible = false;
                    ShowDownstageContent.Visible = false;
                }
                else
                {
                    EbtnBack.Visible = false;
                    EBtnClear.Visible = false;
                }
            }

            InitContent();
        }

        private void EbtnBack_Click(object sender, EventArgs e)
        {
            // Restores by setting the status back to 0. The outcome of UpdateStatus is not checked
            // before the success message is shown.
            ContentManage.UpdateStatus(m_GeneralId, 0);
            this.WriteSuccessMsg("<li>还原成功！</li>", "ContentRecycle.aspx");
        }

        private void EBtnClear_Click(object sender, EventArgs e)
        {
            // Removes the record outright by its id, passed as a string.
            ContentManage.Delete(m_GeneralId.ToString());
            this.WriteSuccessMsg("<li>删除成功！</li>", "ContentRecycle.aspx");
        }

        protected void EBtnCheck_Click(object sender, EventArgs e)
        {
            // The target status is read from the sending button's CommandArgument, which InitPage
            // set on the first request. A sender of any other type does nothing.
            ExtendedNodeButton btn = sender as ExtendedNodeButton;
            if (btn != null)
            {
                int currStatus = DataConverter.CLng(btn.CommandArgument);
                if (ContentManage.UpdateStatus(m_GeneralId, currStatus))
                {
                    this.WriteSuccessMsg("<li>审核操作成功！</li>", "ContentManage.aspx?NodeID=" + contentDataTable.Rows[0]["NodeId"].ToString());
                }
                else
                {
                    this.WriteErrMsg("<li>审核操作失败！</li>");
                }
            }
        }

        protected void InitContent()
        {
            // Binds the field list of the record's model. The second argument is passed as false,
            // and each item is handled in RptContent_ItemDataBound.
            IList<FieldInfo> fieldInfoCol = Field.GetFieldList(DataConverter.CLng(contentDataTable.Rows[0]["ModelID"].ToString()), false);
            RptContent.DataSource = fieldInfoCol;
            RptContent.DataBind();
        }

        private void InitSigin(int generalId, bool enableSignin)
        {
            // With sign-in disabled, the labels and log repeater are left untouched.
            if (enableSignin)
            {
                global::DradeZo.Model.Contents.SigninContentInfo signInContentInfo = global::DradeZo.Contents.SigninContent.GetSigninContentByGeneralId(generalId);
                // The labels are filled only when a sign-in record exists, but the log list is
                // bound either way.
                if (signInContentInfo.IsNull == false)
                {
                    LblSigninType.Text = EnumToHtml(signInContentInfo.SigninType);
                    LblEndTime.Text = signInContentInfo.EndTime.ToString();
                    LblPriority.Text = signInContentInfo.Priority.ToString();
                    LblStatus.Text = EnumToHtml(signInContentInfo.Status);
                }

                ////签收日志
                RptSigninLog.DataSource = global::DradeZo.Contents.SigninLog.GetList(generalId);
                RptSigninLog.DataBind();
            }
        }

        /// <summary>
        /// Returns the named column of row 0 as text, or an empty string when the table has no such
        /// column, so callers can test for "" without a column check.
        /// </summary>
        protected string GetValue(string col)
        {
            if (contentDataTable.Columns.Contains(col))
            {
                return contentDataTable.Rows[0][col].ToString();
            }
            return string.Empty;
        }

        protected void RptContent_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items have no FieldInfo, so only data items are
            // processed.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                FieldInfo fieldInfo = e.Item.DataItem as FieldInfo;
                // This has to run for every data item so that each row's client id lands in
                // arrTrs0 or arrTrs1.
                InitTabByFieldType(e, fieldInfo);
                ExtendedLiteral litContentText = e.Item.FindControl("LitContentText") as ExtendedLiteral;
                Panel pnlContent = e.Item.FindControl("PnlContent") as Panel;
                string fieldValue = "";

                // A region field is stored in four columns named after the field with _Country,
                // _Province, _City and _Area suffixes. They are joined with commas and then cut
                // down by display mode. For example, "CN,GD,SZ,NS" in mode 3 gives "CNGDSZNS".
                if (fieldInfo.FieldType == FieldType.RegionType)
                {
                    string regionValue = contentDataTable.Rows[0][fieldInfo.FieldName + "_Country"].ToString() + ","
                                         + contentDataTable.Rows[0][fieldInfo.FieldName + "_Province"] + ","
                                         + contentDataTable.Rows[0][fieldInfo.FieldName + "_City"] + ","
                                         + contentDataTable.Rows[0][fieldInfo.FieldName + "_Area"];

                    // The mode comes from the field's second setting, and 3 is used when it cannot
                    // be parsed.
                    fieldValue = InitRegionTypeValue(regionValue, DataConverter.CLng(fieldInfo.Settings[1], 3));
                }
                else if (contentDataTable.Columns.Contains(fieldInfo.FieldName))
                {
                    // A field whose column is missing from the table keeps the empty value.
                    fieldValue = contentDataTable.Rows[0][fieldInfo.FieldName].ToString();
                }

                switch (fieldInfo.FieldType)
                {
                    case FieldType.RegionType:
                    case FieldType.Number:
                    case FieldType.SingleLineText:
                    case FieldType.DateAndTime:
                    case FieldType.Phone:
                    case FieldType.EMail:
                    case FieldType.Downfile:
                    case FieldType.Image:
                    case FieldType.SWFFlash:
                    case FieldType.MultipleImage:
                    case FieldType.ContentStyle:
                    case FieldType.Rating:
                        // These types are written as raw text, with no encoding done in this
                        // method.
                        litContentText.Text = fieldValue;
                        break;
                    case FieldType.YesNo:
                        // Values are shown as the two literal words; anything CBoolean reads as
                        // false shows the second word.
                        if (DataConverter.CBoolean(fieldValue))
                        {
                            litContentText.Text = "是";
                        }
                        else
                        {
                            litContentText.Text = "否";
                        }
                        break;
                    case FieldType.MultipleTextBox:
                    case FieldType.LabelType:
                        // Long text and label fields are not put inline. An iframe loads them from
                        // ContentPreview.aspx using the record id and the URL-encoded field name.
                        // BeginTag is set here instead of Text.
                        litContentText.BeginTag = "<iframe marginwidth='0' marginheight='0' frameborder='0' name='ContentPreview' width='100%' height='500px' src='ContentPreview.aspx?GeneralID=" + m_GeneralId.ToString() + "&fieldName=" + Server.UrlEncode(fieldInfo.FieldName) + "'></iframe>";
                        break;
                    case FieldType.NodeTreeType:
                        // Node tree fields store a node id, which is shown as that node's
                        // navigation trail.
                        litContentText.BeginTag = Nodes.ShowNodeNavigation(DataConverter.CLng(fieldValue));
                        break;
                    case FieldType.SpecialType:
                        Literal litSpecial = new Literal();
                        StringBuilder specialhtml = new StringBuilder();
                        if (m_GeneralId > 0)
                        {
                            string specialId = Special.GetSpecialInfoIds(m_GeneralId);
                            // The special ids come back as a comma-separated string. Empty entries
                            // are skipped, and each id becomes a "Category>>Name" line.
                            foreach (string specialIdStr in specialId.Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries))
                            {
                                SpecialInfo specialInfo = Special.GetSpecialInfoById(DataConverter.CLng(specialIdStr));
                                SpecialCategoryInfo specialCategoryInfo = Special.GetSpecialCategoryInfoById(specialInfo.SpecialCategoryId);
                                specialhtml.Append("\n<span>");
                                specialhtml.Append(specialCategoryInfo.SpecialCategoryName + ">>" + specialInfo.SpecialName);
                                specialhtml.Append("<br /></span>");
                            }
                        }
                        // If no lines were built, including when the id is not positive, the
                        // placeholder span is used instead.
                        if (specialhtml.Length <= 0)
                        {
                            specialhtml.Append("<span id='SpecialSpanId0'>无专题<br /></span>");
                        }
                        litContentText.BeginTag = "<div style=\"margin: 0; padding: 0; float: left;\">" + specialhtml.ToString() + "</div>";
                        pnlContent.Controls.Add(litSpecial);
                        break;
                    case FieldType.GeneralTreeType:
                        Literal dhlistLiteral = new Literal();
                        StringBuilder dhlisthtml = new StringBuilder();
                        if (m_GeneralId > 0)
                        {
                            // Lists the other records linked to this one; each is shown as its
                            // node's trail back to the root.
                            IList<CommonModelInfo> generalidCol = ContentManage.GetInfoList(m_GeneralId);
                            foreach (CommonModelInfo info in generalidCol)
                            {
                                dhlisthtml.Append("<span>");
                                dhlisthtml.Append(Nodes.ShowNodesAndRootNavigation(info.NodeId));
                                dhlisthtml.Append("<br /></span>");
                            }
                        }
                        if (dhlisthtml.Length <= 0)
                        {
                            dhlisthtml.Append("<span>无其它节点<br /></span>");
                        }
                        litContentText.BeginTag = "<div style=\"margin: 0; padding: 0; float: left;\">" + dhlisthtml.ToString() + "</div>";
                        pnlContent.Controls.Add(dhlistLiteral);
                        break;
                    case FieldType.StatusType:
                        // Status fields store a numeric code, which is shown as its status name.
                        litContentText.Text = Status.GetStatusNameByStatusCode(DataConverter.CLng(fieldValue));
                        break;
                    default:
                        litContentText.Text = fieldValue;
                        break;
                }
            }
        }

        protected void EBtnModify_Click(object sender, EventArgs e)
        {
            StringBuilder strRedirect = new StringBuilder();

            // Shopping models are edited on the product page and all others on Content.aspx. Both
            // get the same query string, for example
            // "Content.aspx?Action=Modify&NodeID=5&GeneralID=12&ModelID=3&LinkType=0".
            if (ModelManager.GetModelInfoById(DataConverter.CLng(contentDataTable.Rows[0]["ModelID"].ToString())).ModelType == ModelType.Shopping)
            {
                strRedirect.Append("../shop/Product.aspx");
            }
            else
            {
                strRedirect.Append("Content.aspx");
            }

            strRedirect.Append("?Action=Modify");
            strRedirect.Append("&NodeID=");
            strRedirect.Append(contentDataTable.Rows[0]["NodeId"].ToString());
            strRedirect.Append("&GeneralID=");
            strRedirect.Append(m_GeneralId.ToString());
            strRedirect.Append("&ModelID=");
            strRedirect.Append(contentDataTable.Rows[0]["ModelID"].ToString());
            strRedirect.Append("&LinkType=");
            strRedirect.Append(contentDataTable.Rows[0]["LinkType"].ToString());

            ResponseRedirect(strRedirect.ToString());
        }

        protected void EBtnDelete_Click(object sender, EventArgs e)
        {
            // Deleting here only sets the status to -3. On the next view, InitPage then offers
            // restore and permanent delete.
            if (ContentManage.UpdateStatus(m_GeneralId, -3))
            {
                this.WriteSuccessMsg("<li>删除成功！</li>", "ContentManage.aspx?NodeID=" + contentDataTable.Rows[0]["NodeId"].ToString());
            }
            else
            {
                this.WriteErrMsg("<li>删除失败！</li>");
            }
        }

        /// <summary>
        /// Finds the repeater row named "Tab". Level-1 rows are hidden, and each row's client id
        /// goes into the matching builder, with a comma before every id after the first. For
        /// example, two level-0 rows give "\"r1\",\"r2\"".
        /// </summary>
        private void InitTabByFieldType(RepeaterItemEventArgs e, FieldInfo fieldInfo)
        {
            HtmlTableRow tab = (HtmlTableRow)e.Item.FindControl("Tab");
            if (fieldInfo.FieldLevel == 1)
            {
                tab.Style.Add("display", "none");
                if (arrTrs1.Length == 0)
                {
                    arrTrs1.Append("\"" + tab.ClientID + "\"");
                }
                else
                {
                    arrTrs1.Append(",\"" + tab.ClientID + "\"");
                }
            }
            else
            {
                if (arrTrs0.Length == 0)
                {
                    arrTrs0.Append("\"" + tab.ClientID + "\"");
                }
                else
                {
                    arrTrs0.Append(",\"" + tab.ClientID + "\"");
                }
            }
        }

        /// <summary>
        /// Returns an inline style that hides an element for non-shopping models and an empty style
        /// for shopping ones.
        /// </summary>
        protected string IsShow()
        {
            string strIsdisplay = "";
            if (!m_IsEshop)
            {
                strIsdisplay = "display:none";
            }
            return strIsdisplay;
        }

        /// <summary>
        /// Splits the comma-joined region on ','. Modes 1–3 start from the first part and 4–5 from
        /// the second; any other mode returns the last two parts. For "A,B,C,D", mode 1 gives "AB",
        /// 4 gives "BC", 5 gives "BCD" and 6 gives "CD".
        /// </summary>
        private string InitRegionTypeValue(string fieldValue, int m_Mode)
        {
            string[] strRegion = fieldValue.Split(new char[] { ',' });
            if (m_Mode == 1)
            {
                return (strRegion[0] + strRegion[1]);
            }
            else if (m_Mode == 2)
            {
                return (strRegion[0] + strRegion[1] + strRegion[2]);
            }
            else if (m_Mode == 3)
            {
                return (strRegion[0] + strRegion[1] + strRegion[2] + strRegion[3]);
            }
            else if (m_Mode == 4)
            {
                return (strRegion[1] + strRegion[2]);
            }
            else if (m_Mode == 5)
            {
                return (strRegion[1] + strRegion[2] + strRegion[3]);
            }
            else
            {
                return (strRegion[2] + strRegion[3]);
            }
        }

        #endregion
    }
}
