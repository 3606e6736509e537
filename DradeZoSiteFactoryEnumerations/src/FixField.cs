namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 固定字段
    /// </summary>
    public enum FixField
    {
        Other = 0
    }
}
