/*
 * Class states 1 to 3, the same values as GradeStatus.
 */
namespace DradeZo.SiteFactory.Enumerations.Ssms
{
    /// <summary>
    /// 班级状态
    /// </summary>
    public enum StudentClassStatus
    {
        Normal = 1,
        OutSchool = 2,
        FreezeUp = 3
    }
}
