namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 建议的处理状态
    /// </summary>
    public enum GVProposalStatus
    {
    }
}
