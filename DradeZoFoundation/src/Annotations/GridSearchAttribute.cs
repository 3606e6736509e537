/*
 * Marks a property as searchable in a grid. Operators is a ConditionalOperator flags value, Equal
 * by default, and several can be combined; for example, Equal | Like gives 5.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 表格搜索字段
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class GridSearchAttribute : Attribute
    {
        public GridSearchAttribute()
        {
        }

        public GridSearchAttribute(ConditionalOperator operators)
        {
            Operators = operators;
        }

        /// <summary>
        /// 可用的搜索运算符
        /// </summary>
        public ConditionalOperator Operators { get; set; } = ConditionalOperator.Equal;
        /// <summary>
        /// 搜索标题
        /// </summary>
        public string Label { get; set; }
    }
}
