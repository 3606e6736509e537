/*
 * Online interview state as four distinct values, 0 through 3.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 在线访谈的状态
    /// </summary>
    public enum GVInterviewType
    {
        Finished = 0,
        WaitOnline = 1,
        RightNow = 2,
        End = 3
    }
}
