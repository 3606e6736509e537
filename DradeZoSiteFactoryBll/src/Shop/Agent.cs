/*
 * Lets the agent named on an order pay the order's outstanding amount from the agent's balance,
 * and returns order money to an agent's balance. Payment checks the order, the agent, the amount
 * due and the balance in that fixed order. It returns a numeric code that GetAgentPaymentState
 * turns into a message. Each balance change is followed by a bankroll entry written through
 * AddBankroll.
 */
using System;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 订单的代理商：代理商以自己的资金余额支付订单，订单的退款也可返还给代理商；每笔记入资金明细
    /// </summary>
    public sealed class Agent
    {
        private Agent() { }

        /// <summary>
        /// 代理商支付订单尚未付的款：99 成功，1 找不到订单，2 订单没有代理商，3 代理商不存在，4 订单已付清，5 代理商的资金余额不足
        /// </summary>
        public static int Payment(int orderId, string inputer)
        {
            OrderInfo orderInfo = Order.GetOrderById(orderId);
            if (orderInfo.IsNull)
            {
                return 1;
            }
            if (string.IsNullOrEmpty(orderInfo.AgentName))
            {
                return 2;
            }
            UserInfo agent = Users.GetUsersByUserName(orderInfo.AgentName);
            if (agent.IsNull)
            {
                return 3;
            }
            // A total of 300.00 with 120.00 received leaves 180.00 to pay; zero or less means
            // nothing is due.
            decimal money = orderInfo.MoneyTotal - orderInfo.MoneyReceipt;
            if (money <= 0)
            {
                return 4;
            }
            if (agent.Balance < money)
            {
                return 5;
            }
            // The balance is debited first, then recorded as a negative bankroll entry, then the
            // order is marked paid.
            Users.AddBalance(-money, agent.UserName);
            AddBankroll(agent.UserName, orderInfo.ClientId, orderInfo.OrderId, -money, inputer, "代理商支付订单费用，订单号：" + orderInfo.OrderNum);
            // An order waiting for confirmation becomes confirmed once paid; any other status is
            // kept.
            OrderStatus status = orderInfo.Status == OrderStatus.WaitForConfirm ? OrderStatus.Confirmed : orderInfo.Status;
            // The full total is passed, since the debit plus the amount already received equals
            // it.
            Order.UserPayment(orderInfo.OrderId, orderInfo.MoneyTotal, status);
            return 99;
        }

        /// <summary>
        /// Payment 的结果的说明
        /// </summary>
        public static string GetAgentPaymentState(int state)
        {
            switch (state)
            {
                case 99:
                    return "代理商支付成功！";
                case 1:
                    return "找不到指定的订单！";
                case 2:
                    return "此订单没有代理商！";
                case 3:
                    return "订单的代理商不存在！";
                case 4:
                    return "此订单已经付清！";
                case 5:
                    return "代理商的资金余额不足！";
                default:
                    return "代理商支付失败！";
            }
        }

        /// <summary>
        /// 把订单的款项返还给代理商：金额计入代理商的资金余额
        /// </summary>
        public static bool ReturnOrder(AgentInfo agentInfo, string inputer, string orderNum)
        {
            // If the balance update reports failure, no bankroll entry is written.
            if (!Users.AddBalance(agentInfo.Money, agentInfo.AgentName))
            {
                return false;
            }
            AddBankroll(agentInfo.AgentName, agentInfo.ClientId, agentInfo.OrderId, agentInfo.Money, inputer, "订单：" + orderNum + "，返还金额给代理商");
            return true;
        }

        /// <summary>
        /// Writes one bankroll entry stamped with the current time and the request's client
        /// address. Payment passes a negative amount and ReturnOrder a positive one.
        /// </summary>
        private static void AddBankroll(string userName, int clientId, int orderId, decimal money, string inputer, string remark)
        {
            BankrollItemInfo item = new BankrollItemInfo();
            item.UserName = userName;
            item.ClientId = clientId;
            item.OrderId = orderId;
            item.Money = money;
            item.MoneyType = 4;
            item.CurrencyType = 1;
            item.DateAndTime = DateTime.Now;
            item.LogTime = DateTime.Now;
            item.Inputer = inputer;
            item.IP = PEContext.Current.UserHostAddress;
            item.Remark = remark;
            BankrollItem.Add(item);
        }
    }
}
