/*
 * Letter handling state: Handle is 0, Processed 1 and Complete 2.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 信件的处理状态
    /// </summary>
    public enum GVLetterStatus
    {
        Handle = 0,
        Processed = 1,
        Complete = 2
    }
}
