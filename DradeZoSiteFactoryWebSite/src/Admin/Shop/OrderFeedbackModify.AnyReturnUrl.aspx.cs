/*
 * Edits one order feedback record in one of three modes chosen by the Action query value:
 * ModifyReply, ReplyContent or Modify. The first request loads the record by ID, fills the
 * controls, shows or hides them by mode, and keeps the record in ViewState. Submit writes the text
 * box values back into that stored copy according to the same mode and saves it through
 * OrderFeedback.Update. Success and Cancel both lead to ReturnUrl, or to the order's management
 * page when none was given.
 */
using System;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class OrderFeedbackModify : Web.UI.AdminPage
    {
        private int m_FeedbackId;
        private string m_Action;
        private string m_ReturnUrl;

        protected Framework.Controls.ExtendedSiteMapPath SmpNavigator;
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
            // Without ReturnUrl the fallback uses HdnOrderId; on the first request that field is
            // still empty, while on postbacks, where Submit and Cancel use this value, it holds
            // the order id posted back from the first render.
            m_ReturnUrl = string.IsNullOrEmpty(RequestString("ReturnUrl")) ? "OrderManage.aspx?OrderID=" + HdnOrderId.Value : RequestString("ReturnUrl");

            if (!Page.IsPostBack)
            {
                OrderFeedbackInfo orderFeedbackInfo = OrderFeedback.GetOrderFeedbackById(m_FeedbackId);
                // IsNull marks a record that was not found; in that case an error message is shown
                // and nothing is bound.
                if (!orderFeedbackInfo.IsNull)
                {
                    LblUserName.Text = Server.HtmlEncode(orderFeedbackInfo.UserName);
                    LbtnWriteTime.Text = orderFeedbackInfo.WriteTime.ToString();
                    TxtContent.Text = orderFeedbackInfo.Content;
                    HdnOrderId.Value = orderFeedbackInfo.OrderId.ToString();

                    // The content goes both into the editable box and into an encoded read-only
                    // label; the mode below decides which one is visible.
                    LblContent.Text = Server.HtmlEncode(orderFeedbackInfo.Content);
                    TxtReply.Text = orderFeedbackInfo.ReplyContent;

                    // Reply modes show content read-only with the reply area, and Modify makes
                    // both content and reply editable; any other Action leaves the controls as
                    // declared in the markup.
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

                    // Keeping the loaded record lets Submit update the same object, fields not
                    // edited here included, without reading it again; ViewState storage needs the
                    // type to be serializable.
                    ViewState["OrderFeedbackInfo"] = orderFeedbackInfo;
                }
                else
                    WriteErrMsg("<li>未找到对应的订单反馈信息</li>");
            }
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            OrderFeedbackInfo orderFeedbackInfo = ViewState["OrderFeedbackInfo"] as OrderFeedbackInfo;
            // Only ReplyContent stamps the replying admin and the current time; ModifyReply
            // changes just the reply text, Modify changes content and reply, and any other action
            // changes only the content.
            switch (m_Action)
            {
                case "ModifyReply":
                    orderFeedbackInfo.ReplyContent = TxtReply.Text;
                    break;
                case "ReplyContent":
                    orderFeedbackInfo.ReplyContent = TxtReply.Text;
                    orderFeedbackInfo.ReplyName = Framework.Components.PEContext.Current.Admin.AdminName;
                    orderFeedbackInfo.ReplyTime = DateTime.Now;
                    break;
                case "Modify":
                    orderFeedbackInfo.Content = TxtContent.Text;
                    orderFeedbackInfo.ReplyContent = TxtReply.Text;
                    break;
                default:
                    orderFeedbackInfo.Content = TxtContent.Text;
                    break;
            }

            // The success and failure messages depend on the action, with ReplyContent shown as a
            // reply and every other mode as an edit.
            if (OrderFeedback.Update(orderFeedbackInfo))
            {
                if (m_Action == "ReplyContent")
                    WriteSuccessMsg("回复信息成功！", m_ReturnUrl);
                else
                    WriteSuccessMsg("修改反馈信息成功！", m_ReturnUrl);
            }
            else
            {
                if (m_Action == "ReplyContent")
                    WriteErrMsg("<li>回复信息失败！</li>");
                else
                    WriteErrMsg("<li>修改反馈信息失败！</li>");
            }
        }

        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            // Leaves without saving; the target is the same ReturnUrl or fallback worked out in
            // Page_Load.
            ResponseRedirect(m_ReturnUrl);
        }
    }
}
