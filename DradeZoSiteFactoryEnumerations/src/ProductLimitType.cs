/*
 * Which products a coupon covers: 0 any product, 1 a given model, 2 given products, each value
 * with three names.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 优惠券适用的商品范围
    /// </summary>
    /// <remarks>
    /// 代码里并存几个版本的名称，同一状态的各个名称取同一个值。
    /// </remarks>
    public enum ProductLimitType
    {
        没有限制 = 0,
        AnyProduct = 0,
        无限制 = 0,
        限制指定模型 = 1,
        Model = 1,
        模型限制 = 1,
        限制指定商品 = 2,
        Product = 2,
        商品限制 = 2
    }
}
