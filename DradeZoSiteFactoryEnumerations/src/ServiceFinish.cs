namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 服务的完成状态；0 表示全部
    /// </summary>
    public enum ServiceFinish
    {
        UnFinish = 1,
        Finish = 2
    }
}
