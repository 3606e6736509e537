/*
 * Values are not in member order: SaleSearch is 11, TendencyOfSale is 1.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 商城销售统计的查询类别
    /// </summary>
    public enum SearchType
    {
        SaleSearch = 11,
        TendencyOfSale = 1
    }
}
