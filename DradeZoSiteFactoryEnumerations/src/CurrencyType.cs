namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 币种
    /// </summary>
    public enum CurrencyType
    {
        RMB = 0
    }
}
