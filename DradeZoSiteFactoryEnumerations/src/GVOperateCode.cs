namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 政务部门的操作码
    /// </summary>
    public enum GVOperateCode
    {
    }
}
