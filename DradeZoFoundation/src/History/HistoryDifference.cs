/*
 * Collects changed fields as two maps keyed by field name, holding the new and old values. Both
 * start empty, so HasDifference stays false until a field is added to either map.
 */
using System.Collections.Generic;

namespace DradeZo.Foundation.History
{
    /// <summary>
    /// 一次修改前后不同的字段的值
    /// </summary>
    public class HistoryDifference
    {
        public Dictionary<string, object> NewData { get; set; } = new Dictionary<string, object>();

        public Dictionary<string, object> OldData { get; set; } = new Dictionary<string, object>();

        /// <summary>
        /// 是否有不同
        /// </summary>
        public bool HasDifference => NewData.Count > 0 || OldData.Count > 0;
    }
}
