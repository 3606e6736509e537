namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 内容状态
    /// </summary>
    public enum ContentStatus
    {
        Recycle = 0
    }
}
