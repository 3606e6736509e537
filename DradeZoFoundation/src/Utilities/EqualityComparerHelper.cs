/*
 * Adapts an equality function to IEqualityComparer<T>.
 */
using System;
using System.Collections.Generic;

namespace DradeZo.Foundation.Utilities
{
    /// <summary>
    /// 由比较函数构成的相等比较器（哈希值取常量，相等与否只看比较函数）
    /// </summary>
    public class EqualityComparerHelper<T> : IEqualityComparer<T>
    {
        private readonly Func<T, T, bool> equals;

        public EqualityComparerHelper(Func<T, T, bool> equals)
        {
            this.equals = equals;
        }

        public bool Equals(T x, T y)
        {
            return equals(x, y);
        }

        public int GetHashCode(T obj)
        {
            // Every value hashes alike, so hash sets and Distinct compare each item against all
            // others with the equality function.
            return 0;
        }
    }
}
