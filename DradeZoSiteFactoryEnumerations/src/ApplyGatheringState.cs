namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 提款申请的状态（PE_PM_GatheringDetail.State：-1 已拒绝，0 待审批，1 已审批待支付，2 已汇款）
    /// </summary>
    public enum ApplyGatheringState
    {
        /// <summary>
        /// 已审批待支付
        /// </summary>
        Success = 1,

        /// <summary>
        /// 已汇款（处理完毕）
        /// </summary>
        finish = 2
    }
}
