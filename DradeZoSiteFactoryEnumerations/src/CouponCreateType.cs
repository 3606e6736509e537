namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 优惠券的生成方式
    /// </summary>
    public enum CouponCreateType
    {
        不生成优惠券 = 0,
        为指定模型生成 = 1,
        为指定商品生成 = 2,
        为指定订单生成 = 3,
        同时生成所有优惠券 = 4,
        AnyProduct = 5,
        Model = 6,
        Product = 7,
        RuleAmount = 8,
        NoLimit = 9,
        无限制 = 10,
        指定模型 = 11,
        指定商品 = 12,
        金额限制 = 13,
        线上发放 = 14
    }
}
