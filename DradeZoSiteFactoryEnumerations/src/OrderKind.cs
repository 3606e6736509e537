/*
 * Two order kinds, each under several alias names; every name at 0 is the same value, as is every
 * name at 1, so aliases compare equal.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 订单类别
    /// </summary>
    /// <remarks>
    /// 代码里并存几个版本的名称，同一状态的各个名称取同一个值。
    /// </remarks>
    public enum OrderKind
    {
        Normal = 0,
        GeneralProduct = 0,
        Common = 0,
        Shop = 0,
        Product = 0,
        CommonOrder = 0,
        Point = 1,
        CreditProduct = 1,
        Integral = 1,
        Credit = 1,
        Plan = 1,
        CreditOrder = 1,
        CreditsProduct = 1
    }
}
