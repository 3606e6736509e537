/*
 * Lists the search time filters; IndexManage.DateRanger maps values 1 to 4 to ranges.
 */
namespace DradeZo.Infrastructure.FulltextSearch
{
    /// <summary>
    /// 搜索的时间范围
    /// </summary>
    public enum TimeType
    {
        全部时间 = 0,
        一天内 = 1,
        一周内 = 2,
        一月内 = 3,
        一年内 = 4,
        指定时间范围 = 5
    }
}
