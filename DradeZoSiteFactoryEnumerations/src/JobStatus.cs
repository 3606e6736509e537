/*
 * Job posting state; as 0, Unreleased is also the default value.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 招聘职位的状态：前台只列出已发布的职位
    /// </summary>
    public enum JobStatus
    {
        Unreleased = 0,
        Released = 1
    }
}
