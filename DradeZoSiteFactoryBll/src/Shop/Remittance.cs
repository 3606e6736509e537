/*
 * Records cash or bank payments against orders. GetByOrderId fills a payment form from an order
 * that exists and is not yet fully paid. Add reads the order again, adds the payment to what has
 * already been received and saves that total together with the order status.
 */
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 订单的付款（现金支付、银行汇款）：付款计入订单的已收款，等待确认的订单随之确认
    /// </summary>
    public sealed class Remittance
    {
        private Remittance() { }

        /// <summary>
        /// 要付款的订单；订单不存在或已付清时 IsNull 为 true
        /// </summary>
        public static RemittanceInfo GetByOrderId(int orderId)
        {
            OrderInfo orderInfo = Order.GetOrderById(orderId);
            // An order whose receipt already equals or exceeds its total, say 100 of 100, has
            // nothing left to pay.
            if (orderInfo.IsNull || orderInfo.MoneyReceipt >= orderInfo.MoneyTotal)
            {
                return new RemittanceInfo(true);
            }
            RemittanceInfo remittanceInfo = new RemittanceInfo();
            remittanceInfo.OrderId = orderInfo.OrderId;
            remittanceInfo.OrderNum = orderInfo.OrderNum;
            remittanceInfo.ClientId = orderInfo.ClientId;
            remittanceInfo.ClientName = orderInfo.ClientName;
            remittanceInfo.UserName = orderInfo.UserName;
            remittanceInfo.Email = orderInfo.Email;
            remittanceInfo.MoneyTotal = orderInfo.MoneyTotal;
            remittanceInfo.MoneyReceipt = orderInfo.MoneyReceipt;
            return remittanceInfo;
        }

        /// <summary>
        /// 把一笔付款计入订单的已收款；等待确认的订单设为已确认
        /// </summary>
        public static bool Add(RemittanceInfo remittanceInfo)
        {
            OrderInfo orderInfo = Order.GetOrderById(remittanceInfo.OrderId);
            if (orderInfo.IsNull || remittanceInfo.Money <= 0)
            {
                return false;
            }
            // Only an order waiting for confirmation changes status, to Confirmed; every other
            // status is passed back unchanged.
            OrderStatus status = orderInfo.Status == OrderStatus.WaitForConfirm ? OrderStatus.Confirmed : orderInfo.Status;
            // The new receipt is the stored one plus this payment: 40 received plus 60 paid saves
            // 100.
            return Order.UserPayment(orderInfo.OrderId, orderInfo.MoneyReceipt + remittanceInfo.Money, status);
        }
    }
}
