/*
 * On the first request only, reads the "ID" request value as a feedback id, loads that feedback
 * record and then the order it points to, and copies order number, customer name, feedback author,
 * content and reply details into the page's labels. Dates are written as year-month-day. The reply
 * time is filled in only when a reply exists.
 */
using System;
using System.Web.UI.WebControls;

using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Bll.Shop;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class OrderFeedbackDetail : Web.UI.AdminPage
    {
        protected Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected Label LblOrderNum;
        protected Label LblWriteTime;
        protected Label LblUserName;
        protected Label LblClientName;
        protected Label LblContent;
        protected Label LblReplyName;
        protected Label LblReplyTime;
        protected Label LblReplyContent;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                int feedbackId = RequestInt32("ID");

                OrderFeedbackInfo orderFeedbackInfo = OrderFeedback.GetOrderFeedbackById(feedbackId);
                // A lookup with no matching record is detected through IsNull, and an error
                // message is written.
                if (orderFeedbackInfo.IsNull)
                    WriteErrMsg("<li>未找到对应的反馈信息</li>");

                // The order is fetched through the feedback's OrderId because the order number and
                // client name live on the order, not on the feedback.
                OrderInfo orderInfo = Order.GetOrderById(orderFeedbackInfo.OrderId);
                LblOrderNum.Text = orderInfo.OrderNum;
                LblWriteTime.Text = orderFeedbackInfo.WriteTime.ToString("yyyy-MM-dd");
                LblUserName.Text = orderFeedbackInfo.UserName;
                LblClientName.Text = orderInfo.ClientName;
                LblContent.Text = orderFeedbackInfo.Content;
                LblReplyName.Text = orderFeedbackInfo.ReplyName;
                // Feedback without a reply leaves LblReplyTime at its markup default instead of
                // showing a date from an empty reply.
                if (!string.IsNullOrEmpty(orderFeedbackInfo.ReplyContent))
                {
                    LblReplyTime.Text = orderFeedbackInfo.ReplyTime.ToString("yyyy-MM-dd");
                }
                LblReplyContent.Text = orderFeedbackInfo.ReplyContent;
            }
        }
    }
}
