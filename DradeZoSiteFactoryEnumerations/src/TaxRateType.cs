/*
 * Nine tax rate kinds numbered 0 to 8 without gaps or aliases, so casting any int from 0 to 8
 * yields a named member.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 税率类型
    /// </summary>
    public enum TaxRateType
    {
        IncludingTax = 0,
        CanRaise = 1,
        NotRaise = 2,
        FalseFree = 3,
        Free = 4,
        BarringTaxNeedInvoiceAddTax = 5,
        BarringTaxNeedInvoiceNoTax = 6,
        IncludeTaxNoInvoiceFavourable = 7,
        IncludeTaxNoInvoiceNoFavourable = 8
    }
}
