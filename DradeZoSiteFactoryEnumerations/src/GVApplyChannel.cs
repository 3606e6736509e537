namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 依申请公开的申请渠道（以数值存于申请表，代码中没有命名的取值）
    /// </summary>
    public enum GVApplyChannel
    {
    }
}
