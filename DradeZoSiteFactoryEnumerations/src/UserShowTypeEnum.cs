/*
 * Two views of a member's questions: 0 replied, 1 solved.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 会员的问题显示类别
    /// </summary>
    public enum UserShowTypeEnum
    {
        已回复问题 = 0,
        已解决问题 = 1
    }
}
