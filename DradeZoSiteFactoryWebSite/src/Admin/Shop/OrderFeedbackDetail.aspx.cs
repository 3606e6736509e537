/*
 * Shows one order feedback entry read-only. On first load it takes the ID query value, loads the
 * feedback and then its order, and fills labels with the order number, dates, user, client,
 * content and reply.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Enumerations;

using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class OrderFeedbackDetail : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                var id = RequestInt32("ID");
                var orderFeedback = Bll.Shop.OrderFeedback.GetOrderFeedbackById(id);
                // IsNull marks a feedback entry that was not found, which gets an error message
                // before its order is looked up.
                if (orderFeedback.IsNull)
                {
                    WriteErrMsg("<li>未找到对应的反馈信息</li>");
                }

                var order = Bll.Shop.Order.GetOrderById(orderFeedback.OrderId);

                // Text entered by users is HTML-encoded, so any markup in it shows as plain text.
                LblOrderNum.Text = HttpUtility.HtmlEncode(order.OrderNum);
                LblWriteTime.Text = orderFeedback.WriteTime.ToString("yyyy-MM-dd");
                LblUserName.Text = HttpUtility.HtmlEncode(orderFeedback.UserName);
                LblClientName.Text = HttpUtility.HtmlEncode(order.ClientName);

                LblContent.Text = HttpUtility.HtmlEncode(orderFeedback.Content);

                LblReplyName.Text = orderFeedback.ReplyName;

                // The reply time appears only when there is reply content, so an unanswered entry
                // shows no date.
                if (!string.IsNullOrEmpty(orderFeedback.ReplyContent))
                {
                    LblReplyTime.Text = orderFeedback.ReplyTime.ToString("yyyy-MM-dd");
                }

                LblReplyContent.Text = orderFeedback.ReplyContent;

            }
        }
    }
}
