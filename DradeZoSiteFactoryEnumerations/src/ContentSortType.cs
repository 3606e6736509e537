/*
 * Content sort order; only OrderByDate is defined, and as 0 it is also the default value.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 内容的排序方式
    /// </summary>
    public enum ContentSortType
    {
        OrderByDate = 0
    }
}
