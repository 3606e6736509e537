/*
 * Kinds of Q&A point records, numbered 0 to 4, one name each.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 问答积分记录的类别
    /// </summary>
    public enum QAPointLog
    {
        SystemClag = 0,
        AdminDeleteQuestionDecuceMark = 1,
        ReplyCommentDecuceMark = 2,
        Manager = 3,
        Bonus = 4
    }
}
