/*
 * Prepares the order-merge page for a subordinate order given by the OrderID query value. It
 * checks the id is present and the order exists, then hands that order's user name and number to
 * the MergeOrder1 control.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class MergeOrder : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                var subordinateOrderId = BasePage.RequestInt32("OrderID");
                // RequestInt32 gives 0 here when the parameter is missing, so 0 is treated as no
                // order given.
                if (subordinateOrderId == 0)
                {
                    this.WriteErrMsg("<li>请指定从订单OrderID！</li>");
                    return;
                }

                OrderInfo subordinateOrderModel = Order.GetOrderById(subordinateOrderId);
                if (subordinateOrderModel.IsNull)
                {
                    this.WriteErrMsg("<li>从订单（" + subordinateOrderId.ToString() + "）不存在！</li>");
                    return;
                }

                // The control is given only the user name and order number; it receives no order
                // id.
                this.MergeOrder1.OrderUserName = subordinateOrderModel.UserName;
                this.MergeOrder1.SubordinateOrderNum = subordinateOrderModel.OrderNum;
            }
        }
    }
}
