/*
 * Lists order feedback for admins, with three filter tabs and row actions to show, reply, modify
 * or delete. The chosen tab value (1, 2, or anything else for all) is kept per admin in a cookie
 * and restored on first load. It is also written to HdnType. RowDataBound fills each row with
 * encoded text and links and gives every action button the feedback id. RowCommand turns those
 * buttons into a deletion or a redirect.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.WebSite.Controls;
using ExtendedLabel = DradeZo.SiteFactory.ExtendedControls.ExtendedLabel;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class OrderFeedbackManage : AdminPage
    {
        /// <summary>
        /// Cookie name built per admin, e.g. "admin1_OrderFeedBackManage_ShowType", so each admin
        /// keeps a separate tab choice.
        /// </summary>
        private string _AdminShowType;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Set on every request because BindFeedBack needs it on postbacks as well.
            _AdminShowType = PEContext.Current.Admin.AdminName + "_OrderFeedBackManage_ShowType";
            if (!Page.IsPostBack)
            {
                HttpCookie httpCookie = Request.Cookies[_AdminShowType];
                if (httpCookie != null)
                {
                    // A stored choice is rebound through BindFeedBack, which also rewrites the
                    // cookie; without one, only the all tab is marked.
                    BindFeedBack(DataConverter.CLng(httpCookie.Value));
                }
                else
                {
                    // This markup text goes into the tab's literal and marks the tab shown as
                    // selected.
                    LitAllFeedBack.Text = "id=\"current\"";
                }
            }
        }

        protected void ShowBookmarks(object sender, EventArgs e)
        {
            var link = (LinkButton)sender;
            // The link's CommandArgument carries the tab value; anything other than 1 or 2 selects
            // the all tab.
            BindFeedBack(DataConverter.CLng(link.CommandArgument));
        }

        private void BindFeedBack(int argument)
        {
            // All three markers are cleared first so that exactly one tab carries id="current".
            LitAllFeedBack.Text = string.Empty;
            LitUnFeedBack.Text = string.Empty;
            LitFeedBack.Text = string.Empty;
            const string current = "id=\"current\"";
            switch (argument)
            {
                case 1:
                    LitUnFeedBack.Text = current;
                    break;
                case 2:
                    LitFeedBack.Text = current;
                    break;
                default:
                    LitAllFeedBack.Text = current;
                    break;
            }
            HdnType.Value = argument.ToString();
            // An existing request cookie is reused with its value replaced, and adding it to
            // Response.Cookies sends it back. No expiry is set, so the browser keeps it only for
            // the session.
            HttpCookie httpCookie = Request.Cookies[_AdminShowType];
            if (httpCookie == null)
            {
                httpCookie = new HttpCookie(_AdminShowType, argument.ToString());
            }
            else
            {
                httpCookie.Value = argument.ToString();
            }
            Response.Cookies.Add(httpCookie);
            // Paging goes back to the first page before rebinding, since the new filter may give
            // fewer pages.
            EgvFeedback.PageIndex = 0;
            EgvFeedback.DataBind();
        }


        /// <summary>
        /// Every command argument is the feedback id set in RowDataBound.
        /// </summary>
        protected void EgvFeedback_RowCommand(object sender, CommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "Del":
                    {
                        if (OrderFeedback.Delete(e.CommandArgument.ToString()))
                        {
                            WriteSuccessMsg("删除反馈信息成功", "OrderFeedbackManage.aspx");
                        }
                        else
                        {
                            WriteErrMsg("删除反馈信息失败");
                        }
                    }
                    break;
                case "Modify":
                    {
                        // Reply and Modify both open OrderFeedbackModify, told apart by the Action
                        // value, with a ReturnUrl that leads back to this list.
                        ResponseRedirect("OrderFeedbackModify.aspx?ReturnUrl=OrderFeedbackManage.aspx&Action=Modify&ID=" +
                                           e.CommandArgument);
                    }
                    break;
                case "ReplyContent":
                    ResponseRedirect("OrderFeedbackModify.aspx?ReturnUrl=OrderFeedbackManage.aspx&Action=ReplyContent&ID=" +
                                     e.CommandArgument);
                    break;
                case "Show":
                    ResponseRedirect("OrderFeedbackDetail.aspx?ID=" + e.CommandArgument);
                    break;

            }
        }

        protected void EgvFeedback_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows carry no data item.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var orderFeedbackDetail = (OrderFeedbackDetailInfo)e.Row.DataItem;

                var hlinkOrderNum = (HyperLink)e.Row.FindControl("LnkOrderNum");
                var hlinkUserName = (HyperLink)e.Row.FindControl("LnkUserName");
                var lblClientName = (ExtendedLabel)e.Row.FindControl("LblClientName");
                var lblContent = (ExtendedLabel)e.Row.FindControl("LblContent");

                hlinkOrderNum.Text = HttpUtility.HtmlEncode(orderFeedbackDetail.OrderNum);
                hlinkOrderNum.NavigateUrl = "OrderManage.aspx?OrderID=" + orderFeedbackDetail.OrderFeedbackInfo.OrderId;

                // Cells are addressed by position, so the grid's columns must keep the write time
                // at index 1 and the reply mark at index 5.
                e.Row.Cells[1].Text = orderFeedbackDetail.OrderFeedbackInfo.WriteTime.ToString("yyyy-MM-dd HH:mm:ss");
                hlinkUserName.Text = HttpUtility.HtmlEncode(orderFeedbackDetail.OrderFeedbackInfo.UserName);
                // The user name is URL-encoded for the query string and HTML-encoded for display.
                hlinkUserName.NavigateUrl = "../User/UserShow.aspx?UserName=" + HttpUtility.UrlEncode(orderFeedbackDetail.OrderFeedbackInfo.UserName);

                // The client link is built as raw HTML: the name is URL-encoded and then
                // attribute-encoded for the href, and HTML-encoded for the link text.
                lblClientName.Text = "<a href=\"../User/UserShow.aspx?UserName=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(orderFeedbackDetail.ClientName)) + "\">" + HttpUtility.HtmlEncode(orderFeedbackDetail.ClientName) + "</a>";

                lblContent.Text = HttpUtility.HtmlEncode(orderFeedbackDetail.OrderFeedbackInfo.Content);

                var lbtnReply = e.Row.FindControl("LbtnReply") as LinkButton;
                var lbtnModify = e.Row.FindControl("LbtnModify") as LinkButton;
                var lbtnDelFeedback = e.Row.FindControl("LbtnDelFeedback") as LinkButton;
                var lbtnShow = e.Row.FindControl("LbtnShow") as LinkButton;
                // A replied entry hides the reply button, shows the modify button and gets a check
                // mark; unreplied rows keep the template's settings.
                if (!string.IsNullOrEmpty(orderFeedbackDetail.OrderFeedbackInfo.ReplyContent))
                {
                    lbtnReply.Visible = false;
                    lbtnModify.Visible = true;
                    e.Row.Cells[5].Text = "√";
                }
                // All four buttons get the same id, so RowCommand only needs the command name to
                // tell them apart.
                var argument = orderFeedbackDetail.OrderFeedbackInfo.Id.ToString();
                lbtnReply.CommandArgument = argument;
                lbtnModify.CommandArgument = argument;
                lbtnDelFeedback.CommandArgument = argument;
                lbtnShow.CommandArgument = argument;
            }
        }
    }
}
