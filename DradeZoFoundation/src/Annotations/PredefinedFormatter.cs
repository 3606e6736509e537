/*
 * Predefined formatters for table columns, numbered implicitly from None = 0.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 表格列的预定义格式化器
    /// </summary>
    public enum PredefinedFormatter
    {
        None,
        Custom,
        List,
        NameLink
    }
}
