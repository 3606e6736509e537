/*
 * Question states 0 to 3, one name each, no aliases.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 问答的问题状态
    /// </summary>
    public enum QAQusetionStatus
    {
        Normal = 0,
        Reslove = 1,
        UnReslove = 2,
        Closed = 3
    }
}
