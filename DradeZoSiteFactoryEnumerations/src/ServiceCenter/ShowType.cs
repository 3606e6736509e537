/*
 * Question list filters 0 to 4; the parent namespace also declares a ShowType with different
 * members.
 */
namespace DradeZo.SiteFactory.Enumerations.ServiceCenter
{
    /// <summary>
    /// 问题的显示类别
    /// </summary>
    public enum ShowType
    {
        AllQuestion = 0,
        SolvedQuestion = 1,
        NoSolvedQuestion = 2,
        NoReplyQuestion = 3,
        NoSolvedAndCommonReplyQuestion = 4
    }
}
