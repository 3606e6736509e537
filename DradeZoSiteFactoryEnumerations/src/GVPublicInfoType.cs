namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 政务公开信息的状态（以数值存于 PE_GV_PublicInformation.Status，代码中没有命名的取值）
    /// </summary>
    public enum GVPublicInfoType
    {
    }
}
