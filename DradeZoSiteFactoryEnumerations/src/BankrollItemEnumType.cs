/*
 * Tags a fund-detail record's source: Bank stores 0 and PayOrder stores 1.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 资金明细的来源
    /// </summary>
    public enum BankrollItemEnumType
    {
        Bank = 0,
        PayOrder = 1
    }
}
