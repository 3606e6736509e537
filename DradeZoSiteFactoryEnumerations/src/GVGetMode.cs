namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 依申请公开信息的获取方式（以数值存于申请表，代码中没有命名的取值）
    /// </summary>
    public enum GVGetMode
    {
    }
}
