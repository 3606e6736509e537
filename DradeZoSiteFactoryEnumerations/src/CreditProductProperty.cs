namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 积分商品的属性，可以组合
    /// </summary>
    [System.Flags]
    public enum CreditProductProperty
    {
    }
}
