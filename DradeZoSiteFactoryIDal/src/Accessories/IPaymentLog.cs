using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.IDal.Accessories
{
    /// <summary>
    /// 在线支付记录数据访问接口
    /// </summary>
    public interface IPaymentLog
    {
        /// <summary>
        /// 某订单的在线支付记录，按ID倒序
        /// </summary>
        IList<PaymentLogInfo> GetListByOrderId(int orderId);
    }
}
