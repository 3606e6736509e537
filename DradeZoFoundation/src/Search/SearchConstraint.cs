/*
 * Represents a tree of filter conditions whose rules and subgroups are joined by GroupOperator,
 * and converts it to and from JSON. Rules and Groups start empty, not null.
 */
using DradeZo.Foundation.Annotations;
using System.Globalization;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DradeZo.Foundation.Search
{
    /// <summary>
    /// 一组搜索条件：GroupOperator（AND/OR）连接的条件和子组
    /// </summary>
    public class SearchConstraint
    {
        public string GroupOperator { get; set; } = "AND";

        public List<ConstraintRule> Rules { get; set; } = new List<ConstraintRule>();

        public List<SearchConstraint> Groups { get; set; } = new List<SearchConstraint>();

        /// <summary>
        /// 序列化后的文本（JSON）
        /// </summary>
        [JsonIgnore]
        public string Serialized => JsonConvert.SerializeObject(this);

        /// <summary>
        /// 加一条规则：field 与 value 按 conditionalOperator 比较
        /// </summary>
        public void AddRule(string field, object value, ConditionalOperator conditionalOperator = ConditionalOperator.Equal)
        {
            // Values are stored as invariant-culture text, so 1.5 becomes "1.5" whatever the
            // server locale; a null value becomes an empty string.
            Rules.Add(new ConstraintRule { Field = field, Operator = conditionalOperator, Data = Convert.ToString(value, CultureInfo.InvariantCulture) });
        }

        /// <summary>
        /// 由序列化的文本还原；为空时没有条件
        /// </summary>
        public static SearchConstraint Create(string serialized)
        {
            // Blank input and the JSON text null both yield an empty constraint, so callers never
            // receive null.
            return string.IsNullOrWhiteSpace(serialized) ? new SearchConstraint() : JsonConvert.DeserializeObject<SearchConstraint>(serialized) ?? new SearchConstraint();
        }
    }
}
