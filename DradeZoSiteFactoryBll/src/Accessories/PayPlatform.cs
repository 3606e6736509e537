/*
 * Looks up an online payment platform by ID through a shared data-access object made once by
 * DataAccess.CreatePayPlatform. A missing platform is reported through the returned object's
 * IsNull flag.
 */
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.Bll.Accessories
{
    /// <summary>
    /// 在线支付平台
    /// </summary>
    public sealed class PayPlatform
    {
        private PayPlatform() { }

        private static readonly IPayPlatform dal = DataAccess.CreatePayPlatform();

        /// <summary>
        /// 按ID取得支付平台，没有时 IsNull 为 true
        /// </summary>
        public static PayPlatformInfo GetPayPlatformById(int payPlatformId)
        {
            return dal.GetPayPlatformById(payPlatformId);
        }
    }
}
