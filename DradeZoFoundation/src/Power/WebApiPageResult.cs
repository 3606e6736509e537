/*
 * An API result for paged data that adds page and item totals.
 */
namespace DradeZo.Foundation.Power
{
    /// <summary>
    /// 分页接口返回的结果：内容为一页数据，另带总页数、总条数
    /// </summary>
    public class WebApiPageResult : WebApiResult
    {
        public int PageCount { get; set; }

        public int TotalCount { get; set; }
    }
}
