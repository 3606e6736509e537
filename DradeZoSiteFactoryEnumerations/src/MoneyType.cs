namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 款项类别
    /// </summary>
    public enum MoneyType
    {
        Receive = 0
    }
}
