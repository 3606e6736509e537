/*
 * Column alignment values used by GridColumnAttribute.Align; Default is the zero value.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 表格列的对齐方式
    /// </summary>
    public enum Align
    {
        Default,
        Left,
        left,
        Center,
        Right
    }
}
