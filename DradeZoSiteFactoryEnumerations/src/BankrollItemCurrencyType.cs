/*
 * Names a fund-detail record's currency; RMB, stored as 0, is the only member.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 资金明细的币种
    /// </summary>
    public enum BankrollItemCurrencyType
    {
        RMB = 0
    }
}
