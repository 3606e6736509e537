using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.IDal.Accessories
{
    /// <summary>
    /// 在线支付平台数据访问接口
    /// </summary>
    public interface IPayPlatform
    {
        /// <summary>
        /// 按ID取得支付平台，没有时 IsNull 为 true
        /// </summary>
        PayPlatformInfo GetPayPlatformById(int payPlatformId);
    }
}
