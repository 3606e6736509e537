/*
 * Gives a fund-detail record's direction: Income stores 0 and PayOut stores 1.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 资金明细的收支方向
    /// </summary>
    public enum BankrollItemOpType
    {
        Income = 0,
        PayOut = 1
    }
}
