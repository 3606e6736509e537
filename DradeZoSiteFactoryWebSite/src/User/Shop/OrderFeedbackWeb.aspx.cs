/*
 * Lets a signed-in user write feedback on one of their own orders. Page_Load reads OrderID from
 * the query string and fills the user-name and time labels on every request. The submit handler
 * builds an OrderFeedbackInfo from those labels and the text box. It saves the feedback only if
 * the order belongs to the current user, then sends the user to the order page that matches the
 * order kind. Cancel redirects the same way without saving.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;
namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public class OrderFeedbackWeb : UserPage
    {
        /// <summary>
        /// Set in Page_Load on every request, postbacks included, so both button handlers can read
        /// it.
        /// </summary>
        private int m_OrderId;
        protected UserNavigation UserCenterNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected HtmlForm form1;
        protected Literal LtrTitle;
        protected Localize Localize1;
        protected Label LblUserName;
        protected Localize Localize11;
        protected Label LblWriteTime;
        protected Localize Localize111;
        protected TextBox TxtContent;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValfContent;
        protected Button BtnSubmit;
        protected Button BtnCancel;


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                Page.Title = GetGlobalDynamicPage("User_Shop_OrderFeedback_Page");
            }
            m_OrderId = RequestInt32("OrderID");
            // A value of 0 is treated as a missing id and gets the null-order message.
            if (m_OrderId == 0)
            {
                WriteErrMsg(GetGlobalDynamicPage("User_Shop_OrderFeeBack_NullOrderId"));
            }
            LblUserName.Text = PEContext.Current.User.UserName;
            // Reset on every request, so on a submit postback it holds the time of that postback.
            // BtnSubmit_Click parses this text back with CDate to get WriteTime.
            LblWriteTime.Text = DateTime.Now.ToString();
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            var orderFeedbackInfo = new OrderFeedbackInfo();
            orderFeedbackInfo.OrderId = m_OrderId;
            orderFeedbackInfo.Content = TxtContent.Text;
            orderFeedbackInfo.WriteTime = DataConverter.CDate(LblWriteTime.Text);
            orderFeedbackInfo.ReplyTime = DateTime.Now;
            orderFeedbackInfo.UserName = LblUserName.Text;

            // Scoped to the current user name, so an id belonging to another user gives an IsNull
            // order. This check runs before OrderFeedback.Add, so nothing is saved in that case.
            OrderInfo orderinfo = Order.GetMyOrderById(m_OrderId, PEContext.Current.User.UserName);
            if (orderinfo.IsNull)
            {
                WriteErrMsg(GetGlobalDynamicPage("User_Shop_OrderModify_NotFind"));
                return;
            }

            if (OrderFeedback.Add(orderFeedbackInfo))
            {
                // Only these two kinds get a success message and redirect; feedback saved for any
                // other kind shows nothing here.
                if (orderinfo.OrderKind == OrderKind.CommonOrder)
                {
                    WriteSuccessMsg(GetGlobalDynamicPage("User_Shop_OrderFeeBack_SuccessAddFeedBack"),
                        AppendUrl("ShowOrder.aspx?OrderID=" + m_OrderId));
                }
                else if (orderinfo.OrderKind == OrderKind.CreditsProduct)//如果为积分商品则
                {
                    WriteSuccessMsg(GetGlobalDynamicPage("User_Shop_OrderFeeBack_SuccessAddFeedBack"),
                        AppendUrl("ShowCreditsProductOrder.aspx?OrderID=" + m_OrderId));
                }
            }
            else
            {
                WriteErrMsg(GetGlobalDynamicPage("User_Shop_OrderFeeBack_ErrAddFeeBack"));
            }
        }

        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            OrderInfo orderinfo = Order.GetOrderById(m_OrderId);
            if (orderinfo.OrderKind == OrderKind.CommonOrder)
            {
                DynamicPage.DynamicResponseRedirect("ShowOrder.aspx?OrderID=" + m_OrderId);
            }

            else if (orderinfo.OrderKind == OrderKind.CreditsProduct)//如果为积分商品则
            {
                DynamicPage.DynamicResponseRedirect("ShowCreditsProductOrder.aspx?OrderID=" + m_OrderId);
            }
        }
    }
}
