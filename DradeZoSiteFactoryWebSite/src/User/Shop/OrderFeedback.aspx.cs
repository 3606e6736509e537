/*
 * Lets the signed-in user leave feedback on one of their own orders. Page_Load reads the OrderID
 * query value into m_OrderId on every request, postbacks included, so both button handlers can use
 * it, and fills the user-name and time labels. BtnSubmit_Click builds an OrderFeedbackInfo from
 * the form and checks that the order belongs to the current user before adding it. On success it
 * links back to ShowOrder.aspx for the same order, and BtnCancel_Click redirects there directly.
 */
using System;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public partial class OrderFeedbackWeb : DynamicPage
    {
        private int m_OrderId = 0;

        protected void Page_Load(object sender, EventArgs e)
        {            
            if (!IsPostBack)
            {
                Page.Title = GetGlobalDynamicPage("User_Shop_OrderFeedback_Page");
            }
            // Read outside the IsPostBack check because a new page instance handles each request,
            // so the field would otherwise be 0 in the click handlers.
            m_OrderId = RequestInt32("OrderID");
            if (m_OrderId == 0)
            {
                this.WriteErrMsg(GetGlobalDynamicPage("User_Shop_OrderFeeBack_NullOrderId"));
            }
            LblUserName.Text = PEContext.Current.User.UserName;
            LblWriteTime.Text = DateTime.Now.ToString();
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            OrderFeedbackInfo info = new OrderFeedbackInfo();
            info.OrderId    = m_OrderId;
            info.Content    = TxtContent.Text;
            // On postback Page_Load runs before this handler and resets the label, so this is the
            // time of the current request, parsed back from its string form.
            info.WriteTime  = DataConverter.CDate(LblWriteTime.Text);
            info.ReplyTime  = DateTime.Now;
            info.UserName   = LblUserName.Text;
            // Looked up by both id and current user name, so an order id that belongs to another
            // user comes back as a null result and is rejected.
            if (Bll.Shop.Order.GetMyOrderById(m_OrderId, PEContext.Current.User.UserName).IsNull)
            {
                this.WriteErrMsg(GetGlobalDynamicPage("User_Shop_OrderModify_NotFind"));
                return;
            }
            if (Bll.Shop.OrderFeedback.Add(info))
            {
                this.WriteSuccessMsg(GetGlobalDynamicPage("User_Shop_OrderFeeBack_SuccessAddFeedBack"), AppendUrl("ShowOrder.aspx?OrderID=" + m_OrderId));
            }
            else
            {
                this.WriteErrMsg(GetGlobalDynamicPage("User_Shop_OrderFeeBack_ErrAddFeeBack"));
            }
        }

        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            ResponseRedirect(AppendUrl("ShowOrder.aspx?OrderID=" + m_OrderId));
        }
    }
}
