namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 依申请公开的处理状态
    /// </summary>
    public enum GVApplicationFormStatus
    {
    }
}
