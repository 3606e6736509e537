/*
 * Records a goods return against an order. On the first request Page_Load looks up the order's
 * delivery details by the OrderID query value and shows them in labels. It also stores the order
 * id and the current admin name in hidden fields, so the postback can read them back.
 * BtnSaveDeliverItem_Click turns those values and the edited inputs into a return-direction
 * DeliverItemInfo, passes it to DeliverItem.Add, and reports success or failure. BtnReturn_Click
 * goes back to the order page without saving.
 */
using System;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ReturnGoods : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling only on the first request stops this code from overwriting postback values,
            // such as an edited handler name or date, before the click handler reads them.
            if (!IsPostBack)
            {
                int orderId = RequestInt32("OrderID");
                DeliverItemInfo model = DeliverItem.GetDeliverItemByOrderId(orderId);
                if (!model.IsNull)
                {
                    HdnAdminName.Value = PEContext.Current.Admin.AdminName;
                    LblClientName.Text = model.ClientName;
                    LblUserName.Text = model.UserName;
                    LblOrderNum.Text = model.OrderNum;
                    // The save handler takes the order id from this hidden field rather than the
                    // query string, so the saved record belongs to the order shown here.
                    HdnOrderId.Value= Convert.ToString(orderId);
                    LblContacterName.Text = model.ContacterName;
                    LblMoneyTotal.Text = model.MoneyTotal.ToString("0.00");
                    LblMoneyReceipt.Text = model.MoneyReceipt.ToString("0.00");
                    LblDeliverType.Text = model.DeliverTypeName;
                    // Defaults the return date to today in yyyy-MM-dd form, which the save handler
                    // later parses with Convert.ToDateTime.
                    DpkDeliverItemDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    TxtHandlerName.Text = HdnAdminName.Value;
                }
                else
                {
                    this.WriteErrMsg("找不到指定的订单！","OrderList.aspx");
                }
            }
        }

        /// <summary>
        /// 保存退货信息
        /// </summary>
        protected void BtnSaveDeliverItem_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                DeliverItemInfo deliverItem = new DeliverItemInfo();
                int orderId = DataConverter.CLng(HdnOrderId.Value);
                deliverItem.OrderId = orderId;
                deliverItem.OrderNum = LblOrderNum.Text;
                deliverItem.DeliverDate = Convert.ToDateTime(DpkDeliverItemDate.Text);
                deliverItem.DeliverDirection = (int)DeliverDirectionEnum.退货;
                deliverItem.HandlerName = TxtHandlerName.Text;
                deliverItem.Inputer = HdnAdminName.Value;
                deliverItem.Remark = TxtRemark.Text;
                deliverItem.Memo = TxtMemo.Text;

                string returnUrl = RequestString("ReturnUrl");
                if (string.IsNullOrEmpty(returnUrl))
                    returnUrl = "OrderManage.aspx";
                
                bool isSuccess = DeliverItem.Add(deliverItem);
                if (isSuccess)
                {
                    // With no ReturnUrl and orderId 42, the target becomes
                    // OrderManage.aspx?OrderID=42.
                    this.WriteSuccessMsg("保存退货信息成功！", returnUrl+"?OrderID="+orderId);
                }
                else
                {
                    this.WriteErrMsg("添加退货记录不成功！", "");
                }
            }
        }

        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            ResponseRedirect("OrderManage.aspx?OrderID=" + RequestInt32("OrderID"));
        }
    }
}
