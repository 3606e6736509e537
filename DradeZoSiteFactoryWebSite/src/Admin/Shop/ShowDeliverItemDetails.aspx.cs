/*
 * Lists the delivery and return lines of one order, looked up by the OrderId query value on the
 * first load. Each bound row fetches its delivery record for the send date and its product for the
 * name, one lookup each per row. The return button goes back to ConsignmentManage.aspx for the
 * same order.
 */
using System;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Controls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class ShowDeliverItemDetails : AdminPage
    {
        protected ExtendedSiteMapPath SmpNavigator;
        protected ExtendedGridView EgvDeliverItemDetails;
        protected Button BtnReturn;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                EgvDeliverItemDetails.DataSource = DeliverItem.GetDeliverItemDetails(RequestInt32("OrderId"));
                EgvDeliverItemDetails.DataBind();

            }
        }
        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            ResponseRedirect("ConsignmentManage.aspx?OrderID=" + RequestInt32("OrderID"));
        }

        protected void EgvDeliverItemDetails_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if(e.Row.RowType==DataControlRowType.DataRow)
            {
                var orderDetail = e.Row.DataItem as DeliverItemDetailsInfo;
                var deliver = DeliverItem.GetDeliverItemById(orderDetail.DeliverID);

                var labSendTime = (e.Row.FindControl("LabSendTime") as Label);
                labSendTime.Text = deliver.DeliverDate.ToString("yyyy-MM-dd");

                var product = DradeZo.SiteFactory.Bll.Shop.Product.GetProductById(orderDetail.ProductID);
                var labProductName = (e.Row.FindControl("LabProductName") as Label);
                labProductName.Text = product.ProductName;

                var labProductNum = (e.Row.FindControl("LabProductNum") as Label);
                var labType = e.Row.FindControl("LabType");
                // The sign of the quantity gives the direction: positive marks the seventh cell as
                // a delivery in green, negative marks it as a return in red, and zero leaves that
                // cell alone. The label then shows the absolute value, so -3 displays as a return
                // of 3.
                int intProductNum = DataConverter.CLng(labProductNum.Text);
                if (intProductNum > 0)
                {
                    e.Row.Cells[6].Text = "<font color=green>发货</font>";
                }
                else if (intProductNum < 0)
                {
                    e.Row.Cells[6].Text = "<font color=red>退货</font>";
                }

                labProductNum.Text = Math.Abs(intProductNum).ToString();
                

            }
        }
    }
}
