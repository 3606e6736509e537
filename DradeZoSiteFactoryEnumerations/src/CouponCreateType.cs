/*
 * Coupon generation modes as the values 0 to 4, each under three names.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 优惠券的生成方式
    /// </summary>
    /// <remarks>
    /// 代码里并存几个版本的名称，同一方式的各个名称取同一个值（优惠券规则页的单选项 0 到 4）。
    /// </remarks>
    public enum CouponCreateType
    {
        不生成优惠券 = 0,
        AnyProduct = 0,
        无限制 = 0,
        为指定模型生成 = 1,
        Model = 1,
        指定模型 = 1,
        为指定商品生成 = 2,
        Product = 2,
        指定商品 = 2,
        为指定订单生成 = 3,
        /// <summary>
        /// Names sharing a value cannot both be switch case labels, because duplicate case values
        /// do not compile.
        /// </summary>
        RuleAmount = 3,
        金额限制 = 3,
        同时生成所有优惠券 = 4,
        NoLimit = 4,
        线上发放 = 4
    }
}
