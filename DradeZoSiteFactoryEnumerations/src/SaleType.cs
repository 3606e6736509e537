namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 订单项的销售类型
    /// </summary>
    public enum SaleType
    {
        CreditProduct = 0
    }
}
