namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 访谈的关联类型
    /// </summary>
    public enum GVInterviewRelationType
    {
    }
}
