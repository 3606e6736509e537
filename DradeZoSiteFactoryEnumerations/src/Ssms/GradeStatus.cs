namespace DradeZo.SiteFactory.Enumerations.Ssms
{
    /// <summary>
    /// 年级状态
    /// </summary>
    public enum GradeStatus
    {
        Normal = 0,
        OutSchool = 1,
        FreezeUp = 2
    }
}
