/*
 * Shows an admin list of user validity-period log entries, filtered to all, added or deducted
 * entries, and lets the admin delete old entries. Page_Load checks member-management access and
 * copies search values from the query string into hidden fields. On the first request it restores
 * the last chosen filter from a cookie kept for each admin. Filter links go through ShowBookmarks
 * into BindValidLog, which marks the active tab, stores the filter and rebinds the grid.
 */
using System;
using System.Web;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.UserManage;
using System.Web.UI;
using System.Web.UI.WebControls;


namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    /// <summary>
    /// 历史有效期
    /// </summary>
    public partial class ValidLog : AdminPage
    {
        /// <summary>
        /// Read once when the page object is built; RowDataBound checks whether it is empty to pick
        /// the link target.
        /// </summary>
        private string m_AdminName = PEContext.Current.Admin.AdminName;
        private string m_AdminShowType;

        protected void Page_Load(object sender, EventArgs e)
        {
            RolePermissions.BusinessAccessCheck(OperateCode.MemberManageOperateCode);

            // The cookie name is built per admin, so "admin1" gives "admin1_PointLog_ShowType" and
            // each admin's last filter is kept apart.
            m_AdminShowType = PEContext.Current.Admin.AdminName + "_PointLog_ShowType";

            // Each hidden field is filled from the query string only while it is empty, so on
            // later requests the posted value is kept.
            if (string.IsNullOrEmpty(HdnField.Value)) { HdnField.Value = RequestInt32("Field").ToString(); }
            if (string.IsNullOrEmpty(HdnKeyword.Value)) { HdnKeyword.Value = RequestString("KeyWord"); }
            if (string.IsNullOrEmpty(HdnSearchType.Value)) { HdnSearchType.Value = RequestInt32("SearchType").ToString(); }

            if (!Page.IsPostBack)
            {
                HttpCookie cookieShowType = Request.Cookies[m_AdminShowType];
                // With no saved cookie the grid is not rebound here, and only the All tab is
                // marked current.
                if (cookieShowType != null)
                {
                    BindValidLog(DataConverter.CLng(cookieShowType.Value));
                }
                else
                {
                    LitAll.Text = "id=\"current\"";
                }
            }
        }

        /// <summary>
        /// 显示有效期记录
        /// </summary>
        protected void ShowBookmarks(object sender, EventArgs e)
        {
            LinkButton lb = (LinkButton)sender;
           
            // The link's CommandArgument holds the filter type, which is -1 for all or a
            // UserValidLogType value.
            BindValidLog(DataConverter.CLng(lb.CommandArgument));
        }

        private void BindValidLog(int argument)
        {
            // All three markers are cleared first so at most one tab is marked; an argument that
            // matches no case leaves none marked.
            LitAll.Text = string.Empty;
            LitAdd.Text = string.Empty;
            LitDeduct.Text = string.Empty;
            const string selected = "id=\"current\"";
            switch (argument)
            {
                case -1:
                    LitAll.Text = selected;
                    break;
                case (int)UserValidLogType.Add:
                    LitAdd.Text = selected;
                    break;
                case (int)UserValidLogType.Deduct:
                    LitDeduct.Text = selected;
                    break;
            }

            HdnType.Value = argument.ToString();

            // The request's cookie is reused if present, and it is added to the response so the
            // browser stores the new filter.
            HttpCookie cookie = Request.Cookies[m_AdminShowType];
            if (cookie == null)
            {
                cookie = new HttpCookie(m_AdminShowType, argument.ToString());
            }
            else
            {
                cookie.Value = argument.ToString();
            }

            Response.Cookies.Add(cookie);
            // Going back to page 0 stops a new filter from opening on a page beyond its results.
            EgvUserValid.PageIndex = 0;
            EgvUserValid.DataBind();
        }

        /// <summary>
        /// 取得收支情况
        /// </summary>
        public string GetIncomePayout(int consumeType, int validNum)
        {
            string mResult = "";
            // For example, consumeType 1 with validNum 30 gives a blue "+30天", type 2 shows the
            // number in red with no added sign, and any other type shows "其他".
            string mUserValidStr = validNum.ToString() + "天";
            switch (consumeType)
            {
                case 1:
                    mResult = "<span style='color:blue'> +" + mUserValidStr + "</span>";
                    break;
                case 2:
                    mResult = "<span style='color:red'> " + mUserValidStr + "</span>";
                    break;
                default:
                    mResult = "<span style='color:#000000'>其他</span>";
                    break;
            }
            return mResult;
        }

        protected void EgvUserValid_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                UserValidLogInfo mRowData = (UserValidLogInfo)e.Row.DataItem;
                if (mRowData != null)
                {
                    HyperLink mHypUserName = (HyperLink)e.Row.FindControl("HypUserName");
                    // An empty admin name links to the user-side page; otherwise the link goes to
                    // the admin UserShow page.
                    if (string.IsNullOrEmpty(m_AdminName))
                    {
                        mHypUserName.NavigateUrl = "~/User/Default.aspx?UserName=" + mRowData.UserName;
                    }
                    else
                    {
                        mHypUserName.NavigateUrl = "~/Admin/User/UserShow.aspx?UserName=" + mRowData.UserName;
                    }
                    mHypUserName.Text = mRowData.UserName;
                }
            }
        }

        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            DateTime EndTime = DateTime.Now;
            string Ctime = "";
            // Each option sets the cutoff for deletion and the period text used in the failure
            // message; if no option matches, the cutoff stays at now and the text stays empty.
            switch (RadlDatepartType.SelectedValue)
            {
                case "0":
                    EndTime = DateTime.Now.AddDays(-10);
                    Ctime = "10天前";
                    break;
                case "1":
                    EndTime = DateTime.Now.AddMonths(-1);
                    Ctime = "1个月前";
                    break;
                case "2":
                    EndTime = DateTime.Now.AddMonths(-2);
                    Ctime = "2个月前";
                    break;
                case "3":
                    EndTime = DateTime.Now.AddMonths(-3);
                    Ctime = "3个月前";
                    break;
                case "4":
                    EndTime = DateTime.Now.AddMonths(-6);
                    Ctime = "6个月前";
                    break;
                case "5":
                    EndTime = DateTime.Now.AddYears(-1);
                    Ctime = "1年前";
                    break;
            }

            bool result = UserValidLog.Delete(EndTime);
            if (result == true)
            {
                WriteSuccessMsg("<li>删除有效期记录成功！</li>", "validlog.aspx");

            }
            else
            {
                WriteErrMsg("<li>已经没有" + Ctime + "的有效期记录！</li>");
            }
        }
    }
}
