namespace DradeZo.SiteFactory.Model.Ssms
{
    /// <summary>
    /// 科目状态：1 为正开（PE_SS_Subject.Status = 1 的科目为正常科目）
    /// </summary>
    public enum Status
    {
        Disabled = 0,
        Enabled = 1
    }
}
