/*
 * Loads one order feedback record by the ID query value, fills the form from it, and on submit
 * writes the edited fields back through OrderFeedback.Update. The Action query value decides both
 * which controls are shown on load and which fields the submit copies, so the same value must
 * arrive on the load and on the postback. The loaded record is kept in view state between the two
 * requests. Submit and Cancel both go to a return URL, which is used only if IsLocalUrl accepts
 * it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class OrderFeedbackModify : AdminPage
    {

        private int m_FeedbackId;
        private string m_Action;
        private string m_ReturnUrl;

        protected ExtendedSiteMapPath SmpNavigator;
        protected Literal LtrTitle;
        protected Label LblUserName;
        protected Label LbtnWriteTime;
        protected TextBox TxtContent;
        protected Label LblContent;
        protected PlaceHolder PlhReply;
        protected TextBox TxtReply;
        protected HiddenField HdnOrderId;
        protected Button BtnSubmit;
        protected Button BtnCancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            m_FeedbackId = RequestInt32("ID");
            m_Action = RequestString("Action");
            string returnUrl = RequestString("ReturnUrl");
            // The fallback reads the hidden order ID before the load below sets it. On the first
            // request the field is still empty; on postbacks it holds the posted ID, so Submit and
            // Cancel fall back to that order's management page.
            m_ReturnUrl = IsLocalUrl(returnUrl) ? returnUrl : "OrderManage.aspx?OrderID=" + HdnOrderId.Value;
            if (!Page.IsPostBack)
            {
                OrderFeedbackInfo orderFeedbackInfo = OrderFeedback.GetOrderFeedbackById(m_FeedbackId);
                if (!orderFeedbackInfo.IsNull)
                {
                    // Labels write their text as raw HTML, so the user name and the read-only copy
                    // of the content are encoded here. The text boxes encode their own values.
                    LblUserName.Text = HttpUtility.HtmlEncode(orderFeedbackInfo.UserName);
                    LbtnWriteTime.Text = orderFeedbackInfo.WriteTime.ToString();
                    TxtContent.Text = orderFeedbackInfo.Content;
                    HdnOrderId.Value = orderFeedbackInfo.OrderId.ToString();
                    LblContent.Text = HttpUtility.HtmlEncode(orderFeedbackInfo.Content);
                    TxtReply.Text = orderFeedbackInfo.ReplyContent;
                    // Any other Action value, including none, leaves control visibility and the
                    // title as the markup declares them.
                    switch (m_Action)
                    {
                        case "ModifyReply":
                            TxtContent.Visible = false;
                            PlhReply.Visible = true;
                            LblContent.Visible = true;
                            LtrTitle.Text = "修改回复信息";
                            break;
                        case "ReplyContent":
                            TxtContent.Visible = false;
                            PlhReply.Visible = true;
                            LblContent.Visible = true;
                            LtrTitle.Text = "回复订单反馈";
                            break;
                        case "Modify":
                            TxtContent.Visible = true;
                            PlhReply.Visible = true;
                            LblContent.Visible = false;
                            LtrTitle.Text = "修改订单反馈信息";
                            break;
                    }
                    // The whole record is stored in view state so that Submit can change only the
                    // edited fields and keep the rest. This requires the model type to be
                    // serializable.
                    ViewState["OrderFeedbackInfo"] = orderFeedbackInfo;
                }
                else
                {
                    WriteErrMsg("<li>未找到对应的订单反馈信息</li>");
                }
            }
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {    
            OrderFeedbackInfo orderFeedbackInfo = ViewState["OrderFeedbackInfo"] as OrderFeedbackInfo;
            switch (m_Action)
            {
                case "ModifyReply":
                    orderFeedbackInfo.ReplyContent = TxtReply.Text;
                    break;
                case "ReplyContent":
                    orderFeedbackInfo.ReplyContent = TxtReply.Text;
                    // Only a first reply records the replying admin and the current time.
                    // ModifyReply keeps the original name and time.
                    orderFeedbackInfo.ReplyName = PEContext.Current.Admin.AdminName;
                    orderFeedbackInfo.ReplyTime = DateTime.Now;
                    break;
                case "Modify":
                    orderFeedbackInfo.Content = TxtContent.Text;
                    orderFeedbackInfo.ReplyContent = TxtReply.Text;
                    break;
                // With no recognised Action, only the feedback text is copied and the reply fields
                // keep their stored values.
                default:
                    orderFeedbackInfo.Content = TxtContent.Text;
                    break;
            }
            
            if (OrderFeedback.Update(orderFeedbackInfo))
            {
                if (m_Action == "ReplyContent")
                {
                    WriteSuccessMsg("回复信息成功！", m_ReturnUrl);
                }
                else
                {
                    WriteSuccessMsg("修改反馈信息成功！", m_ReturnUrl);
                }
            }
            else
            {
                if (m_Action == "ReplyContent")
                {
                    WriteErrMsg("<li>回复信息失败！</li>");
                }
                else
                {
                    WriteErrMsg("<li>修改反馈信息失败！</li>");
                }
            }
        }

        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            ResponseRedirect(m_ReturnUrl);
        }

        private static bool IsLocalUrl(string url)
        {
            if (string.IsNullOrEmpty(url) || char.IsWhiteSpace(url[0]))
            {
                return false;
            }
            foreach (char c in url)
            {
                // Any control character, angle bracket or quote rejects the whole URL; nothing is
                // encoded.
                if (char.IsControl(c) || c == '<' || c == '>' || c == '"' || c == '\'')
                {
                    return false;
                }
            }
            // Browsers treat a leading "//", "/\" or "\" as a reference to another host, so these
            // are refused even though they contain no colon.
            if (url.StartsWith("//") || url.StartsWith("/\\") || url.StartsWith("\\"))
            {
                return false;
            }
            // A scheme can only come before the first '/', '?' or '#', so only that leading part
            // is checked for a colon. For example, "a.aspx?t=1:2" passes because its colon comes
            // after '?'.
            int end = url.IndexOfAny(new[] { '/', '?', '#' });
            string head = end < 0 ? url : url.Substring(0, end);
            return !head.Contains(":");
        }
    }
}
