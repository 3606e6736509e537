/*
 * Lists order feedback for administrators and lets them switch between three views through link
 * buttons. The chosen view number is remembered in a cookie named after the current admin, so it
 * comes back on the next first load. It is also written to HdnType before the grid is rebound from
 * page 0. Each row shows encoded user text, links to the order and user, and hides the reply
 * button once a reply exists. Row buttons carry the feedback Id: delete acts here, while the other
 * commands redirect to the modify or detail pages.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class OrderFeedbackManage : Web.UI.AdminPage
    {
        private string m_AdminShowType;

        protected Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected ExtendedControls.ExtendedLiteral LitAllFeedBack;
        protected LinkButton LinkAll;
        protected ExtendedControls.ExtendedLiteral LitUnFeedBack;
        protected LinkButton LinkUnFeedBack;
        protected ExtendedControls.ExtendedLiteral LitFeedBack;
        protected LinkButton LinkFeedBack;
        protected Framework.Controls.ExtendedGridView EgvFeedback;
        protected HiddenField HdnType;
        protected ObjectDataSource OdsFeedback;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The cookie name joins the admin name with a fixed suffix, so each admin keeps a
            // separate view choice; admin "abc" reads and writes
            // "abc_OrderFeedBackManage_ShowType".
            m_AdminShowType = Framework.Components.PEContext.Current.Admin.AdminName + "_OrderFeedBackManage_ShowType";

            // Runs only on the first request; on postbacks the tab literals and HdnType keep their
            // values from the previous render.
            if (!Page.IsPostBack)
            {
                System.Web.HttpCookie cookie = Request.Cookies[m_AdminShowType];
                // With a saved cookie the stored view is restored and the grid rebound; without
                // one only the all-feedback tab is marked.
                if (cookie != null)
                    BindFeedBack(DataConverter.CLng(cookie.Value));
                else
                    LitAllFeedBack.Text = "id=\"current\"";
            }
        }

        protected void ShowBookmarks(object sender, EventArgs e)
        {
            // All three tab link buttons share this handler, and each one's CommandArgument
            // carries the view number passed to BindFeedBack.
            LinkButton lbtn = (LinkButton)sender;
            BindFeedBack(DataConverter.CLng(lbtn.CommandArgument));
        }

        private void BindFeedBack(int argument)
        {
            // Clears every marker first so exactly one tab carries the current id after the switch
            // below.
            LitAllFeedBack.Text = string.Empty;
            LitUnFeedBack.Text = string.Empty;
            LitFeedBack.Text = string.Empty;

            const string classContent = "id=\"current\"";

            // View 1 marks LitUnFeedBack, 2 marks LitFeedBack, and any other value, including 0
            // from a missing or unexpected argument, marks the all tab; a cookie value "2"
            // therefore highlights LitFeedBack.
            switch (argument)
            {
                case 1:
                    LitUnFeedBack.Text = classContent;
                    break;
                case 2:
                    LitFeedBack.Text = classContent;
                    break;
                default:
                    LitAllFeedBack.Text = classContent;
                    break;
            }
            HdnType.Value = argument.ToString();
            // Reuses the incoming cookie or creates one, then adds it to the response either way
            // so the new choice reaches the browser; no expiry is set, so it lives only for the
            // browser session.
            var cookie = Request.Cookies[m_AdminShowType];
            if (cookie == null)
                cookie = new System.Web.HttpCookie(m_AdminShowType, argument.ToString());
            else
                cookie.Value = argument.ToString();
            Response.Cookies.Add(cookie);

            // Resets to the first page because the new view may have fewer pages than the index
            // left over from the previous one.
            EgvFeedback.PageIndex = 0;
            EgvFeedback.DataBind();
        }

        /// <summary>
        /// 执行非绑定列按钮的操作
        /// </summary>
        protected void EgvFeedback_RowCommand(object sender, CommandEventArgs e)
        {
            // CommandArgument is the feedback Id placed on each row button in
            // EgvFeedback_RowDataBound.
            switch (e.CommandName)
            {
                case "Del":
                    // On success the message page leads back to this list; on failure only an
                    // error is shown.
                    if (OrderFeedback.Delete(e.CommandArgument.ToString()))
                        WriteSuccessMsg("删除反馈信息成功", "OrderFeedbackManage.aspx");
                    else
                        WriteErrMsg("删除反馈信息失败");
                    break;
                case "Modify":
                    // Modify and ReplyContent open the same edit page; the Action value picks its
                    // mode, and ReturnUrl brings the admin back here.
                    ResponseRedirect("OrderFeedbackModify.aspx?ReturnUrl=OrderFeedbackManage.aspx&Action=Modify&ID=" + e.CommandArgument.ToString());
                    break;
                case "ReplyContent":
                    ResponseRedirect("OrderFeedbackModify.aspx?ReturnUrl=OrderFeedbackManage.aspx&Action=ReplyContent&ID=" + e.CommandArgument.ToString());
                    break;
                case "Show":
                    ResponseRedirect("OrderFeedbackDetail.aspx?ID=" + e.CommandArgument.ToString());
                    break;
            }
        }

        /// <summary>
        /// 绑定列表中的控件
        /// </summary>
        protected void EgvFeedback_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows are skipped because only data rows hold these controls
            // and a data item.
            if (e.Row.RowType == DataControlRowType.DataRow)  //如果是数据行
            {
                var feedBack = e.Row.DataItem as OrderFeedbackDetailInfo;
                var lnkOrderNum = (HyperLink)e.Row.FindControl("LnkOrderNum");
                var lnkUserName = (HyperLink)e.Row.FindControl("LnkUserName");
                var lblClientName = (ExtendedControls.ExtendedLabel)e.Row.FindControl("LblClientName");
                var lblContent = (ExtendedControls.ExtendedLabel)e.Row.FindControl("LblContent");

                lnkOrderNum.Text = feedBack.OrderNum;
                lnkOrderNum.NavigateUrl = "OrderManage.aspx?OrderID=" + feedBack.OrderFeedbackInfo.OrderId;

                // Overwrites column 1 with the write time in 24-hour form with seconds.
                e.Row.Cells[1].Text = feedBack.OrderFeedbackInfo.WriteTime.ToString("yyyy-MM-dd HH:mm:ss");

                lnkUserName.Text = System.Web.HttpUtility.HtmlEncode(feedBack.OrderFeedbackInfo.UserName);
                lnkUserName.NavigateUrl = "../User/UserShow.aspx?UserName=" + feedBack.OrderFeedbackInfo.UserName;

                lblClientName.Text = System.Web.HttpUtility.HtmlEncode(feedBack.ClientName);

                lblContent.Text = System.Web.HttpUtility.HtmlEncode(feedBack.OrderFeedbackInfo.Content);

                var lbtnReply = e.Row.FindControl("LbtnReply") as LinkButton;
                var lbtnModify = e.Row.FindControl("LbtnModify") as LinkButton;
                var lbtnDel = e.Row.FindControl("LbtnDelFeedback") as LinkButton;
                var lbtnShow = e.Row.FindControl("LbtnShow") as LinkButton;
                // A non-empty reply hides the reply button and puts a tick into column 5, so
                // answered feedback cannot be replied to again from this list.
                if (!string.IsNullOrEmpty(feedBack.OrderFeedbackInfo.ReplyContent))
                {
                    lbtnReply.Visible = false;
                    e.Row.Cells[5].Text = "√";
                }

                // All four buttons get the same Id so every row command in EgvFeedback_RowCommand
                // knows which record to act on.
                string commandArgument = feedBack.OrderFeedbackInfo.Id.ToString();
                lbtnReply.CommandArgument = commandArgument;
                lbtnModify.CommandArgument = commandArgument;
                lbtnDel.CommandArgument = commandArgument;
                lbtnShow.CommandArgument = commandArgument;
            }
        }
    }
}
