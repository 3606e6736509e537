/*
 * Price kinds for a product: 0 and 1 each carry four names, while 2, 3 and 4 have one name each.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 商品价格类型
    /// </summary>
    /// <remarks>
    /// 代码里并存几个版本的名称，同一状态的各个名称取同一个值。
    /// </remarks>
    public enum ProductType
    {
        正常 = 0,
        Nomal = 0,
        UpToSnuff = 0,
        Normal = 0,
        特价 = 1,
        Bargaining = 1,
        SpecialOffer = 1,
        Special = 1,
        Promotion = 2,
        Drop = 3,
        Rise = 4
    }
}
