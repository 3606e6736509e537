/*
 * Prepares and records order refunds. GetByOrderId copies the order's identity and money fields
 * into a refund form, but only when the order exists and has received money. Add checks the refund
 * against the amount received and, for refund type 1, credits the member's balance.
 */
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 订单的退款：退款方式 1 把退款金额退到订单会员的资金余额，其余方式（如银行转账）在站外退款
    /// </summary>
    public sealed class Refund
    {
        private Refund() { }

        /// <summary>
        /// 要退款的订单；订单不存在或还没有付款时 IsNull 为 true
        /// </summary>
        public static RefundInfo GetByOrderId(int orderId)
        {
            OrderInfo orderInfo = Order.GetOrderById(orderId);
            // A receipt of zero or less means nothing has been paid, so there is nothing to
            // refund.
            if (orderInfo.IsNull || orderInfo.MoneyReceipt <= 0)
            {
                return new RefundInfo(true);
            }
            RefundInfo refundInfo = new RefundInfo();
            refundInfo.OrderId = orderInfo.OrderId;
            refundInfo.OrderNum = orderInfo.OrderNum;
            refundInfo.ClientId = orderInfo.ClientId;
            refundInfo.ClientName = orderInfo.ClientName;
            refundInfo.UserName = orderInfo.UserName;
            refundInfo.Email = orderInfo.Email;
            refundInfo.MoneyTotal = orderInfo.MoneyTotal;
            refundInfo.MoneyReceipt = orderInfo.MoneyReceipt;
            return refundInfo;
        }

        /// <summary>
        /// 退款：退款金额与手续费之和不能超过订单已收款；退款方式 1 时退款金额计入订单会员的资金余额
        /// </summary>
        public static bool Add(RefundInfo refundInfo)
        {
            OrderInfo orderInfo = Order.GetOrderById(refundInfo.OrderId);
            // For example, with 100 received, a refund of 90 plus a charge of 15 totals 105 and is
            // rejected; a refund of zero or less is also rejected.
            if (orderInfo.IsNull || refundInfo.Money <= 0 || refundInfo.Money + refundInfo.HandlingCharge > orderInfo.MoneyReceipt)
            {
                return false;
            }
            if (refundInfo.RefundType == 1)
            {
                // Type 1 needs a member user name, since the amount goes to that member's balance;
                // the result is whether the balance was credited.
                return !string.IsNullOrEmpty(orderInfo.UserName) && Users.AddBalance(refundInfo.Money, orderInfo.UserName);
            }
            return true;
        }
    }
}
