/*
 * Credit account category; CreditProductPackage, value 0, is the only member.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 积分账户的类别
    /// </summary>
    public enum ExpAccountType
    {
        CreditProductPackage = 0
    }
}
