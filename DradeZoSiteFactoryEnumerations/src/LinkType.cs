namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 内容的链接类型
    /// </summary>
    public enum LinkType
    {
        NonLink = 0
    }
}
