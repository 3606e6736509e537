/*
 * Reads the online payment records of an order through a shared data-access object. From the first
 * record returned it derives two facts: the platform's trade number, and whether the platform ID
 * is one of the Alipay IDs. Both rely on the data layer returning the newest record first.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.Bll.Accessories
{
    /// <summary>
    /// 在线支付记录
    /// </summary>
    public sealed class PaymentLog
    {
        private PaymentLog() { }

        private static readonly IPaymentLog dal = DataAccess.CreatePaymentLog();

        /// <summary>
        /// 支付宝的平台：支付宝、支付宝即时到帐、支付宝中介担保交易（PE_PayPlatform 的ID）
        /// </summary>
        private static readonly int[] AlipayPlatforms = { 8, 12, 16 };

        /// <summary>
        /// 某订单的在线支付记录，新的在前
        /// </summary>
        public static IList<PaymentLogInfo> GetListByOrderId(int orderId)
        {
            return dal.GetListByOrderId(orderId);
        }

        /// <summary>
        /// 某订单最近一笔在线支付在支付平台的交易号，没有时为空串
        /// </summary>
        public static string GetTradeNumByOrderId(int orderId)
        {
            IList<PaymentLogInfo> logs = dal.GetListByOrderId(orderId);
            // Only the first record is read, and it is taken to be the newest because of the order
            // the data layer returns.
            return logs.Count > 0 ? logs[0].PlatformInfo : string.Empty;
        }

        /// <summary>
        /// 某订单最近一笔在线支付是否通过支付宝
        /// </summary>
        public static bool IsAlipay(int orderId)
        {
            IList<PaymentLogInfo> logs = dal.GetListByOrderId(orderId);
            // Array.IndexOf returns -1 when the ID is not in the array. For example, platform 12
            // gives index 1 and true, and platform 9 gives -1 and false.
            return logs.Count > 0 && System.Array.IndexOf(AlipayPlatforms, logs[0].PlatformId) >= 0;
        }
    }
}
