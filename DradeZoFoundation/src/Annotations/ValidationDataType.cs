/*
 * Data types that a compare validation can treat values as, numbered from String = 0.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 比较验证的数据类型
    /// </summary>
    public enum ValidationDataType
    {
        String,
        Integer,
        Double,
        Date,
        Currency
    }
}
