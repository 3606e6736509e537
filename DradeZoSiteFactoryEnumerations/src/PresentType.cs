/*
 * Four present kinds numbered 0 to 3, one name per value.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 礼品类别
    /// </summary>
    public enum PresentType
    {
        Present = 0,
        CreditProduct = 1,
        Integral = 2,
        Exchange = 3
    }
}
