/*
 * Lists, filters, deletes and exports customer complaint records. Status tabs call BindComplain,
 * which marks the active tab, stores the choice in HdnType and a per-admin cookie, and rebinds
 * EgvComplain. Page_Load restores the saved tab from that cookie, or takes serialized criteria
 * from a cross-page post by ComplainSearch. BtnExport_Click uses the same filter (HdnSearchType,
 * HdnType, query string) to fetch the full list. It writes that list through CreateTd as an HTML
 * table served as an .xls download.
 */
namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    using DradeZo.Framework.Common;
    using DradeZo.Framework.Components;
    using DradeZo.SiteFactory.Bll.AccessManage;
    using DradeZo.SiteFactory.Bll.Crm;
    using DradeZo.SiteFactory.Enumerations;
    using DradeZo.SiteFactory.ExtendedControls;
    using DradeZo.SiteFactory.Model.Crm;
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using System.Web;
    using System.Web.UI.WebControls;

    public class ComplainManage : AdminPage
    {
        /// <summary>
        /// Cookie name for the remembered tab, built from the admin name in Page_Load. Each admin
        /// on the same browser therefore keeps a separate tab choice.
        /// </summary>
        private string m_AdminShowType;
        /// <summary>
        /// Evaluated when the page object is constructed on every request. It gates the per-row
        /// "ModifyOwn" link in EgvComplain_RowDataBound.
        /// </summary>
        protected bool m_ComplainModifyOwn = RolePermissions.AccessCheck(OperateCode.客户服务_客户投诉_修改自己受理);
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected ExtendedLiteral LitAll;
        protected LinkButton LinkAll;
        protected ExtendedLiteral LitUnDo;
        protected LinkButton LinkUnDo;
        protected ExtendedLiteral LitDoing;
        protected LinkButton LinkDoing;
        protected ExtendedLiteral LitDo;
        protected LinkButton LinkDo;
        protected ExtendedLiteral LitBack;
        protected LinkButton LinkBack;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvComplain;
        protected ExtendedButton BtnDelete;
        protected Button BtnExport;
        protected HiddenField HdnType;
        protected ObjectDataSource OdsComplain;
        protected HiddenField HdnSearchType;

        /// <summary>
        /// Deletes the rows ticked in EgvComplain by passing the grid's SelectList text to
        /// Complain.Delete. With nothing ticked it shows an error and skips the call.
        /// </summary>
        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            StringBuilder selectList = new StringBuilder("");
            selectList = this.EgvComplain.SelectList;
            if (selectList.Length == 0)
            {
                base.WriteErrMsg("<li>对不起，您还没选择要删除的投诉记录！</li>");
            }
            else
            {
                // On success the message page returns to ComplainManage.aspx, so the list is
                // reloaded.
                bool flag = Complain.Delete(selectList.ToString());
                if (flag)
                {
                    base.WriteSuccessMsg("删除投诉记录成功", "ComplainManage.aspx");
                }
                else
                {
                    base.WriteErrMsg("删除失败");
                }
            }
        }

        /// <summary>
        /// Runs only when the grid shows at least one row. It fetches the whole matching list, not
        /// just the visible page, and streams it as an HTML table with an .xls file name.
        /// </summary>
        protected void BtnExport_Click(object sender, EventArgs e)
        {
            if (this.EgvComplain.Rows.Count > 0)
            {
                IList<ComplainItemInfo> list;
                // "8" is the value Page_Load sets after an advanced search. Field 99 then matches
                // the "99" given to the data source, and the keyword is the serialized criteria
                // held in the keyword parameter.
                if (this.HdnSearchType.Value == "8")
                {
                    list = Complain.GetList(0, 0, 4, 99, this.OdsComplain.SelectParameters["keyword"].DefaultValue, 0);
                }
                else
                {
                    // Otherwise it rebuilds the filter from the query string, and takes the status
                    // tab from HdnType (set by BindComplain).
                    list = Complain.GetList(0, 0, BasePage.RequestInt32("SearchType"), BasePage.RequestInt32("Field"), BasePage.RequestString("Keyword"), DataConverter.CLng(this.HdnType.Value));
                }
                StringBuilder sb = new StringBuilder();
                // Clearing first drops any buffered page output, so the file holds only the table
                // written below.
                base.Response.Clear();
                base.Response.AppendHeader("content-disposition", "attachment;filename=Complain.xls");
                base.Response.ContentEncoding = Encoding.GetEncoding("UTF-8");
                base.Response.ContentType = "application/vnd.xls";
                sb.Append("<table border='1' cellspacing='1' style='border-collapse: collapse;table-layout:fixed' id='AutoNumber1' height='32'>");
                // Header row. These 19 captions must stay in the same order as the 19 values
                // written per record below.
                this.CreateTd(sb, true, new string[] {
                    "序号", "投诉时间", "客户名称", "主题", "投诉内容", "投诉类型", "紧急程度", "记录状态", "当前责任人", "首问接待人", "处理过程", "处理人", "处理结果", "处理结束时间", "客户反馈", "回访时间",
                    "回访人", "客户评定服务星级", "备注"
                 });
                foreach (ComplainItemInfo info in list)
                {
                    // Free-text fields are HTML-encoded because CreateTd inserts cell text as is.
                    // Coded fields are turned into display names by Complain.
                    this.CreateTd(sb, false, new string[] {
                    info.ItemId.ToString(), info.DateAndTime.ToString(), DataSecurity.HtmlEncode(info.ShortedForm), DataSecurity.HtmlEncode(info.Title), DataSecurity.HtmlEncode(info.Content), Complain.GetFiledNameById("ComplainType", info.ComplainType), Complain.GetFiledNameById("MagnitudeOfExigence", info.MagnitudeOfExigence), Complain.GetStatus(info.Status), DataSecurity.HtmlEncode(info.CurrentOwner), DataSecurity.HtmlEncode(info.FirstReceiver), DataSecurity.HtmlEncode(info.Process), DataSecurity.HtmlEncode(info.Processor), DataSecurity.HtmlEncode(info.Result), info.EndTime.ToString(),
                    DataSecurity.HtmlEncode(info.ConfirmFeedback), info.ConfirmTime.ToString(), DataSecurity.HtmlEncode(info.ConfirmCaller), Complain.GetFiledNameById("ConfirmScore", info.ConfirmScore), DataSecurity.HtmlEncode(info.Remark)
                 });
                }
                base.Response.Write(sb.ToString());
                // Ends the response here so the normal page markup is not appended to the
                // download.
                base.Response.End();
            }
        }

        /// <summary>
        /// Switches the status tab. It clears every tab marker, sets id="current" on the chosen
        /// one, records the value, saves it in the cookie and rebinds from page 0.
        /// </summary>
        private void BindComplain(int argument)
        {
            string str = "id=\"current\"";
            this.LitAll.Text = string.Empty;
            this.LitUnDo.Text = string.Empty;
            this.LitDoing.Text = string.Empty;
            this.LitDo.Text = string.Empty;
            this.LitBack.Text = string.Empty;
            // Only 0, 4, 5, 6 and 7 have a tab. Any other value leaves all tabs unmarked but is
            // still stored and bound. Example: 5 marks LitDoing, and HdnType and the cookie become
            // "5".
            switch (argument)
            {
                case 0:
                    this.LitAll.Text = str;
                    break;

                case 4:
                    this.LitUnDo.Text = str;
                    break;

                case 5:
                    this.LitDoing.Text = str;
                    break;

                case 6:
                    this.LitDo.Text = str;
                    break;

                case 7:
                    this.LitBack.Text = str;
                    break;
            }
            this.HdnType.Value = argument.ToString();
            // Reuses the incoming cookie when present so only its value changes. Either way it is
            // added to the response so the browser keeps the latest tab.
            HttpCookie cookie = base.Request.Cookies[this.m_AdminShowType];
            if (cookie == null)
            {
                cookie = new HttpCookie(this.m_AdminShowType, argument.ToString());
            }
            else
            {
                cookie.Value = argument.ToString();
            }
            base.Response.Cookies.Add(cookie);
            // Resets to the first page because the old page index may not exist under the new
            // filter.
            this.EgvComplain.PageIndex = 0;
            this.EgvComplain.DataBind();
        }

        /// <summary>
        /// Appends one table row to sb. Header cells are bold, and all cells are centred. Cell text
        /// is appended unencoded, so callers must encode text fields.
        /// </summary>
        private void CreateTd(StringBuilder sb, bool isHead, params string[] tdlist)
        {
            sb.Append("<tr>");
            if (isHead)
            {
                foreach (string cell in tdlist)
                {
                    sb.Append("<td align='center'><b>").Append(cell).Append("</b></td>");
                }
            }
            else
            {
                foreach (string cell in tdlist)
                {
                    sb.Append("<td align='center'>").Append(cell).Append("</td>");
                }
            }
            sb.Append("</tr>");
        }

        /// <summary>
        /// For data rows only, this replaces coded values in cells 3, 5 and 6 with display names.
        /// It also enables the "ModifyOwn" link when permitted.
        /// </summary>
        protected void EgvComplain_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ComplainItemInfo dataItem = e.Row.DataItem as ComplainItemInfo;
                // The cell indexes depend on the column order in the grid markup and must move
                // with it.
                e.Row.Cells[3].Text = Complain.GetFiledNameById("ComplainType", dataItem.ComplainType);
                e.Row.Cells[5].Text = Complain.GetFiledNameById("MagnitudeOfExigence", dataItem.MagnitudeOfExigence);
                e.Row.Cells[6].Text = Complain.GetStatus(dataItem.Status);
                // The link is enabled only for users with the "modify own" permission whose admin
                // name equals the record's first receiver.
                if (this.m_ComplainModifyOwn && (dataItem.FirstReceiver == PEContext.Current.Admin.AdminName))
                {
                    ((ExtendedAnchor)e.Row.FindControl("ModifyOwn")).Disabled = false;
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Computed on every request, including postbacks, because BindComplain (called from
            // the tab handlers) needs the cookie name.
            this.m_AdminShowType = PEContext.Current.Admin.AdminName + "_ComplainManage_ShowType";
            if (!Page.IsPostBack)
            {
                // Keeps the requested search type so BtnExport_Click can later tell an advanced
                // search ("8") from a normal one.
                this.HdnSearchType.Value = BasePage.RequestString("SearchType");
                // A cross-page post from ComplainSearch with real criteria switches the grid to
                // the serialized search: field "99", keyword = serialized info. It marks the All
                // tab and returns before the cookie is read.
                if (Page.PreviousPage != null)
                {
                    ComplainSearch previousPage = Page.PreviousPage as ComplainSearch;
                    if (previousPage != null)
                    {
                        ComplainItemInfo info = previousPage.Info;
                        if (!info.IsNull)
                        {
                            // When PreviousPage exists but carries no criteria, neither branch
                            // below runs, so no tab is marked and the cookie is ignored.
                            this.OdsComplain.SelectParameters["field"].DefaultValue = "99";
                            Serialize<ComplainItemInfo> serialize = new Serialize<ComplainItemInfo>();
                            this.OdsComplain.SelectParameters["keyword"].DefaultValue = serialize.SerializeField(info);
                            this.HdnSearchType.Value = "8";
                            this.LitAll.Text = "id=\"current\"";
                            return;
                        }
                    }
                }
                else
                {
                    // On a direct visit, the last tab saved for this admin is restored. With no
                    // cookie, only the All tab is marked.
                    HttpCookie cookie = base.Request.Cookies[this.m_AdminShowType];
                    if (cookie != null)
                    {
                        this.BindComplain(DataConverter.CLng(cookie.Value));
                    }
                    else
                    {
                        this.LitAll.Text = "id=\"current\"";
                    }
                }
            }
        }

        /// <summary>
        /// Shared click handler for the tab LinkButtons. Each button's CommandArgument holds the
        /// tab number passed to BindComplain.
        /// </summary>
        protected void ShowBookmarks(object sender, EventArgs e)
        {
            LinkButton button = (LinkButton)sender;
            this.BindComplain(DataConverter.CLng(button.CommandArgument));
        }
    }
}
