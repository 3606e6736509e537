/*
 * Moves an order to another member and can charge a transfer fee. Add checks the order and the
 * receiver, picks who pays, takes the fee from that member's balance and records it as a bankroll
 * item. It then reassigns the order, stores the transfer record and writes an order history entry,
 * in that order. Results are reported through per-thread message fields rather than exceptions.
 */
using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 订单过户：订单转给另一个会员，手续费由原会员（PayerUserName 为 "1"）或接收人（"2"）从资金余额中支付（记入资金明细）
    /// </summary>
    public sealed class TransferLog
    {
        private TransferLog() { }

        /// <summary>
        /// Shared by every call; it handles the balance deduction, the transfer record and the
        /// lookups.
        /// </summary>
        private static readonly ITransferLog dal = DataAccess.CreateTransferLog();

        /// <summary>
        /// ThreadStatic gives each thread its own copy, so a message can be read only on the thread
        /// that called Add. Neither message is cleared, so read ErrMsg only after Add returns
        /// false.
        /// </summary>
        [ThreadStatic]
        private static string s_ErrMsg;

        /// <summary>
        /// Read this only after Add returns true, since an earlier value stays until it is
        /// overwritten.
        /// </summary>
        [ThreadStatic]
        private static string s_SuccessMsg;

        /// <summary>
        /// 最近一次 Add 失败的原因
        /// </summary>
        public static string ErrMsgOfAddTransferLog
        {
            get { return s_ErrMsg; }
        }

        /// <summary>
        /// 最近一次 Add 成功的提示
        /// </summary>
        public static string SuccessMsgOfAddTransferLog
        {
            get { return s_SuccessMsg; }
        }

        /// <summary>
        /// 过户：订单与接收人须存在且接收人不是原会员，付手续费的会员余额须足够；订单的会员改为接收人，
        /// 记下过户记录与订单操作历史
        /// </summary>
        public static bool Add(TransferLogInfo transferLogInfo)
        {
            // Each check below sets s_ErrMsg and stops before anything is changed.
            OrderInfo orderInfo = Order.GetOrderById(transferLogInfo.OrderId);
            if (orderInfo.IsNull)
            {
                s_ErrMsg = "<li>找不到指定的订单！</li>";
                return false;
            }
            UserInfo target = Users.GetUsersByUserName(transferLogInfo.TargetUserName);
            if (target.IsNull)
            {
                s_ErrMsg = "<li>接收人" + transferLogInfo.TargetUserName + "不存在！</li>";
                return false;
            }
            // The comparison ignores case, so "Tom" and "tom" count as the same member.
            if (string.Equals(orderInfo.UserName, target.UserName, StringComparison.OrdinalIgnoreCase))
            {
                s_ErrMsg = "<li>接收人就是订单的会员，不用过户！</li>";
                return false;
            }
            // The caller's OwnerUserName is replaced with the order's current member before the
            // order is reassigned; the history line below depends on it.
            transferLogInfo.OwnerUserName = orderInfo.UserName;
            // "2" makes the receiver pay; any other value, including "1" or null, makes the
            // original member pay.
            string payer = transferLogInfo.PayerUserName == "2" ? target.UserName : orderInfo.UserName;
            // MinusBalance runs only when Poundage is above zero. A false result is reported as
            // too little balance, and nothing else has been changed at that point.
            if (transferLogInfo.Poundage > 0 && !dal.MinusBalance(payer, transferLogInfo.Poundage))
            {
                s_ErrMsg = "<li>" + payer + "的资金余额不足以支付手续费！</li>";
                return false;
            }
            // The bankroll item is added only after the deduction succeeds. Money is negative, so
            // a fee of 5 is stored as -5.
            if (transferLogInfo.Poundage > 0)
            {
                BankrollItemInfo item = new BankrollItemInfo();
                item.UserName = payer;
                item.OrderId = orderInfo.OrderId;
                item.Money = -transferLogInfo.Poundage;
                item.MoneyType = 4;
                item.CurrencyType = 1;
                // DateAndTime takes the transfer time given by the caller, while LogTime is the
                // moment of saving.
                item.DateAndTime = transferLogInfo.TransferTime;
                item.LogTime = DateTime.Now;
                item.Inputer = transferLogInfo.Inputer;
                item.Remark = "订单过户手续费，订单号：" + orderInfo.OrderNum;
                BankrollItem.Add(item);
            }
            // Both UserName and ClientId are taken from the receiver so the order belongs fully to
            // them.
            orderInfo.UserName = target.UserName;
            orderInfo.ClientId = target.ClientId;
            // Because || short-circuits, the transfer record is stored only if Order.Update
            // succeeds.
            if (!Order.Update(orderInfo) || !dal.Add(transferLogInfo))
            {
                s_ErrMsg = "<li>订单过户失败！</li>";
                return false;
            }
            // The fee is formatted to two decimals, so a fee of 5 appears as "5.00".
            OrderHistory.AddOrderHistory(orderInfo.OrderNum, "订单过户", "从" + transferLogInfo.OwnerUserName + "过户到" + target.UserName + "，手续费" + transferLogInfo.Poundage.ToString("0.00") + "元");
            s_SuccessMsg = "订单" + orderInfo.OrderNum + "已过户到" + target.UserName + "！";
            return true;
        }

        /// <summary>
        /// 按ID取得过户记录，没有时 IsNull 为 true
        /// </summary>
        public static TransferLogInfo GetTransferLogById(int id)
        {
            return dal.GetTransferLogById(id);
        }

        /// <summary>
        /// 过户记录列表；keyword 不为空时按订单编号、原会员或接收人查找
        /// </summary>
        public static IList<TransferLogInfo> GetList(int startRowIndexId, int maxNumberRows, string keyword)
        {
            // The total from the out parameter is not needed here and is dropped.
            int total;
            return dal.GetList(startRowIndexId, maxNumberRows, keyword, out total);
        }

        /// <summary>
        /// 符合 GetList 条件的记录数
        /// </summary>
        public static int GetTotalOfTransferLog(string keyword)
        {
            int total;
            // The query runs for a single row only to get the total that comes back through the
            // out parameter.
            dal.GetList(0, 1, keyword, out total);
            return total;
        }
    }
}
