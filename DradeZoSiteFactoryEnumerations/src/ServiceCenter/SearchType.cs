/*
 * Question search kinds 0 to 9; the parent namespace also has a SearchType, so qualify the name
 * where both namespaces are imported.
 */
namespace DradeZo.SiteFactory.Enumerations.ServiceCenter
{
    /// <summary>
    /// 问题的查询类别
    /// </summary>
    public enum SearchType
    {
        ThisWeekQuestion = 0,
        ThisMonthQuestion = 1,
        LastMonthQuestion = 2,
        ISMineQuestion = 3,
        MyReplyedQuestion = 4,
        MyFavoriteQuestion = 5,
        TitleQuestion = 6,
        CreatorQuestion = 7,
        ReplyQuestion = 8,
        ComplexSearch = 9
    }
}
