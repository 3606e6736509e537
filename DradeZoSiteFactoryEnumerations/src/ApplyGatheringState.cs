namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 提款申请的状态
    /// </summary>
    public enum ApplyGatheringState
    {
        finish = 0,
        Success = 1
    }
}
