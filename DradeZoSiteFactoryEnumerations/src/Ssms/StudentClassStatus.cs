namespace DradeZo.SiteFactory.Enumerations.Ssms
{
    /// <summary>
    /// 班级状态
    /// </summary>
    public enum StudentClassStatus
    {
        Normal = 0,
        OutSchool = 1,
        FreezeUp = 2
    }
}
