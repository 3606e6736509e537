namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 库存的计算方式
    /// </summary>
    public enum StocksProject
    {
    }
}
