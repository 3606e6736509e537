namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 特殊会员组
    /// </summary>
    public enum Group_Enum
    {
        Anonymous = 0
    }
}
