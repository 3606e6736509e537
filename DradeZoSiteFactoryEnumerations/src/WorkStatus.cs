namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 工作（PE_Work.Status）的状态：-1 草稿，0 新提交（待审核），-2 退回，99 审核通过
    /// </summary>
    public enum WorkStatus
    {
        /// <summary>
        /// 新提交，待审核
        /// </summary>
        New = 0
    }
}
