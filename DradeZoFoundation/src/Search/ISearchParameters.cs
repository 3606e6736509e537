/*
 * Read-only sort and filter contract shared by paged and unpaged search parameters.
 */
namespace DradeZo.Foundation.Search
{
    /// <summary>
    /// 排序与搜索参数
    /// </summary>
    public interface ISearchParameters
    {
        string SortColumn { get; }

        string SortOrder { get; }

        SearchConstraint Where { get; }
    }
}
