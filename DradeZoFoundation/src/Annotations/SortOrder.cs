/*
 * Sort directions; Asc (0) and Ascending (1) are separate values.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 排序方向
    /// </summary>
    public enum SortOrder
    {
        Asc,
        Ascending,
        Descending,
        ById
    }
}
