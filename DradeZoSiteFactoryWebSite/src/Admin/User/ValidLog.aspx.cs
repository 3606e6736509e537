/*
 * Admin page listing user validity-period log entries, filtered by a type code chosen from three
 * tab links and remembered per admin in a cookie. Page_Load seeds the hidden search fields from
 * the query string and, on first load, restores the saved type. Both that restore and
 * ShowBookmarks go through BindValidLog, which marks the current tab, stores the type and rebinds
 * the grid from its first page. Row binding turns user names into links, and BtnDelete_Click
 * passes a chosen age cutoff to UserValidLog.Delete.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    /// <summary>
    /// 后台管理 - 用户有效期记录管理
    /// </summary>
    public class ValidLog : AdminPage
    {
        /// <summary>
        /// Cookie name holding the last chosen type code. Page_Load builds it from the admin name
        /// plus a fixed suffix, so each admin keeps a separate choice; it must be set before
        /// BindValidLog reads or writes the cookie.
        /// </summary>
        private string m_AdminShowType;
        /// <summary>
        /// Captured when the page object is constructed; EgvUserValid_RowDataBound uses whether it
        /// is empty to pick the user link target.
        /// </summary>
        private string m_AdminName = PEContext.Current.Admin.AdminName;

        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitAll;
        protected LinkButton LinkAll;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitAdd;
        protected LinkButton LinkAdd;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitDeduct;
        protected LinkButton LinkDeduct;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvUserValid;
        protected HiddenField HdnSearchType;
        protected HiddenField HdnField;
        protected HiddenField HdnKeyword;
        protected HiddenField HdnType;
        protected ObjectDataSource OdsUserValid;
        protected RadioButtonList RadlDatepartType;
        protected Button BtnDelete;

        protected void Page_Load(object sender, EventArgs e)
        {
            m_AdminShowType = PEContext.Current.Admin.AdminName + "_PointLog_ShowType";
            // Each hidden field is filled from the query string only while it is empty, so a value
            // that has been posted back is kept instead of being read from the URL again.
            if (String.IsNullOrEmpty(HdnField.Value)) HdnField.Value = RequestInt32("Field").ToString();
            if (String.IsNullOrEmpty(HdnKeyword.Value)) HdnKeyword.Value = RequestString("KeyWord");
            if (String.IsNullOrEmpty(HdnSearchType.Value)) HdnSearchType.Value = RequestInt32("SearchType").ToString();
            if (!Page.IsPostBack)
            {
                // On first load a saved cookie restores the previous filter through BindValidLog,
                // and the early return skips the default tab marking below.
                HttpCookie cookie = Request.Cookies[m_AdminShowType];
                if (cookie != null)
                {
                    BindValidLog(DataConverter.CLng(cookie.Value));
                    return;
                }
                LitAll.Text = "id=\"current\"";
            }
        }

        /// <summary>
        ///  显示书签
        /// </summary>
        protected void ShowBookmarks(object sender, EventArgs e)
        {
            LinkButton dl = (LinkButton)sender;
            // The clicked link's CommandArgument carries the type code that picks the filter.
            BindValidLog(DataConverter.CLng(dl.CommandArgument));
        }

        /// <summary>
        /// 读取有效期记录
        /// </summary>
        /// <param name="argument">type 类型</param>
        private void BindValidLog(int argument)
        {
            // All markers are cleared first so at most one tab ends up marked.
            LitAll.Text = string.Empty;
            LitAdd.Text = string.Empty;
            LitDeduct.Text = string.Empty;
            const string id = "id=\"current\"";
            HttpCookie cookie;
            // Only -1, 2 and 3 mark a tab; for example 2 marks the Add tab, while any other code
            // marks none but is still stored in HdnType and the cookie.
            switch (argument)
            {
                case -1:
                    LitAll.Text = id;
                    break;
                case 2:
                    LitAdd.Text = id;
                    break;
                case 3:
                    LitDeduct.Text = id;
                    break;
            }
            HdnType.Value = argument.ToString();
            cookie = Request.Cookies[m_AdminShowType];
            if (cookie == null)
            {
                // No Expires is set, so the cookie lasts only for the browser session.
                cookie = new HttpCookie(m_AdminShowType, argument.ToString());
            }
            else
            {
                cookie.Value = argument.ToString();
            }
            Response.Cookies.Add(cookie);
            // Paging restarts at the first page so a new filter does not keep a page index from
            // the previous result.
            EgvUserValid.PageIndex = 0;
            EgvUserValid.DataBind();
        }

        /// <summary>
        /// Formats a day count as coloured HTML: type 1 with validNum 30 gives a blue ' +30天', type
        /// 2 with -30 gives a red ' -30天' because no sign is added, and any other type shows a
        /// black '其他' regardless of validNum.
        /// </summary>
        public string GetIncomePayout(int consumeType, int validNum)
        {
            string tmpStr = "";
            string strincom = validNum.ToString() + "天";
            switch (consumeType)
            {
                case 1:
                    tmpStr = "<span style='color:blue'> +" + strincom + "</span>";
                    break;
                case 2:
                    tmpStr = "<span style='color:red'> " + strincom + "</span>";
                    break;
                default:
                    tmpStr = "<span style='color:#000000'>其他</span>";
                    break;
            }
            return tmpStr;
        }

        protected void EgvUserValid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType != DataControlRowType.DataRow)
                return;
            UserValidLogInfo userValidLog = (UserValidLogInfo)e.Row.DataItem;
            if (userValidLog == null)
                return;
            HyperLink hypUserName = (HyperLink)e.Row.FindControl("HypUserName");
            // An empty admin name sends the link to the front-end user page; otherwise it points
            // at the admin user detail page, both keyed by UserName.
            if (String.IsNullOrEmpty(m_AdminName))
            {
                hypUserName.NavigateUrl = "~/User/Default.aspx?UserName=" + userValidLog.UserName;
            }
            else
            {
                hypUserName.NavigateUrl = "~/Admin/User/UserShow.aspx?UserName=" + userValidLog.UserName;
            }
            hypUserName.Text = userValidLog.UserName;
        }

        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            DateTime compareTime = DateTime.Now;
            string compareText = "";
            // Example: selection 1 moves the cutoff back one calendar month and labels it '1个月前';
            // a selection outside 0 to 5 leaves the cutoff at now and the label empty.
            switch (RadlDatepartType.SelectedValue)
            {
                case "0":
                    compareTime = DateTime.Now.AddDays(-10);
                    compareText = "10天前";
                    break;
                case "1":
                    compareTime = DateTime.Now.AddMonths(-1);
                    compareText = "1个月前";
                    break;
                case "2":
                    compareTime = DateTime.Now.AddMonths(-2);
                    compareText = "2个月前";
                    break;
                case "3":
                    compareTime = DateTime.Now.AddMonths(-3);
                    compareText = "3个月前";
                    break;
                case "4":
                    compareTime = DateTime.Now.AddMonths(-6);
                    compareText = "6个月前";
                    break;
                case "5":
                    compareTime = DateTime.Now.AddYears(-1);
                    compareText = "1年前";
                    break;
            }
            bool flag = UserValidLog.Delete(compareTime);
            // On false the error message names the chosen span; on success the page redirects to
            // validlog.aspx.
            if (flag)
            {
                WriteSuccessMsg("<li>删除有效期记录成功！</li>", "validlog.aspx");
            }
            else
            {
                WriteErrMsg("<li>已经没有" + compareText + "的有效期记录！</li>");
            }
        }
    }
}
