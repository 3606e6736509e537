/*
 * One filter condition: a field name, a comparison operator and the compared value kept as text.
 */
using DradeZo.Foundation.Annotations;

namespace DradeZo.Foundation.Search
{
    /// <summary>
    /// 搜索条件：字段、运算符和值（表格的筛选条件）
    /// </summary>
    public class ConstraintRule
    {
        public string Field { get; set; }

        public ConditionalOperator Operator { get; set; }

        public string Data { get; set; }
    }
}
