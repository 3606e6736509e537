/*
 * Service question views numbered 0 to 3, one name each.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 客服问题的显示类别
    /// </summary>
    public enum ShowType
    {
        已解决问题 = 0,
        未解决问题 = 1,
        未回复问题 = 2,
        最近提问 = 3
    }
}
