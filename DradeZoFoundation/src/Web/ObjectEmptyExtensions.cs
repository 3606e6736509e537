/*
 * Null and emptiness checks for objects and sequences.
 */
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 对象、集合是否为空
    /// </summary>
    public static class ObjectEmptyExtensions
    {
        public static bool ObjIsNotNull(this object value)
        {
            return value != null;
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> items)
        {
            // A null sequence counts as empty; Any stops after the first element.
            return items == null || !items.Any();
        }
    }
}
