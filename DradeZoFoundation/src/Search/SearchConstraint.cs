using System.Collections.Generic;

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
    }
}
