namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 销售状态
    /// </summary>
    public enum SaleStatus
    {
        All = 0
    }
}
