/*
 * Comparison operators for validation; GreaterThanOrEqual and LessThanOrEqual are aliases that
 * share values 3 and 5 with the shorter names.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 比较验证运算符
    /// </summary>
    public enum ValidationCompareOperator
    {
        Equal,
        NotEqual,
        GreaterThan,
        GreaterThanEqual,
        LessThan,
        LessThanEqual,
        GreaterThanOrEqual = GreaterThanEqual,
        LessThanOrEqual = LessThanEqual
    }
}
