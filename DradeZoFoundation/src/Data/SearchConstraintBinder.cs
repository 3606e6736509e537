/*
 * Converts a saved search constraint into a Dynamic LINQ predicate string and its parameters by
 * wrapping it in search parameters and running Seeker without a provider.
 */
using DradeZo.Foundation.Search;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 把保存的搜索条件转为 System.Linq.Dynamic.Core 的条件字符串和参数
    /// </summary>
    public static class SearchConstraintBinder
    {
        public static string GetPredicate<T>(SearchConstraint searchConstraint, out object[] parameters)
        {
            // Seeker is given no provider here, so no custom expressions arise and this stays null
            // and is then dropped.
            System.Linq.Expressions.Expression<System.Func<T, bool>> expression = null;
            return new Seeker<T>(new PageSearchParameters { Where = searchConstraint }).GetComplexFilterConstraint(out parameters, ref expression);
        }
    }
}
