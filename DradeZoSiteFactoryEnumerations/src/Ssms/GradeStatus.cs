/*
 * Grade states start at 1, so 0 has no named member.
 */
namespace DradeZo.SiteFactory.Enumerations.Ssms
{
    /// <summary>
    /// 年级状态
    /// </summary>
    public enum GradeStatus
    {
        Normal = 1,
        OutSchool = 2,
        FreezeUp = 3
    }
}
