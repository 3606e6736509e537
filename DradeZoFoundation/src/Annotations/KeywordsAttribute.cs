/*
 * Describes a keywords field. The constructor requires SourceFields, a comma-separated list of
 * other field names the keywords may be drawn from.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 关键词（可从其他字段提取）
    /// </summary>
    public class KeywordsAttribute : BaseAttribute
    {
        public KeywordsAttribute(string displayName, string sourceFields) : base(displayName)
        {
            SourceFields = sourceFields;
        }

        /// <summary>
        /// 提取关键词的字段，逗号分隔
        /// </summary>
        public string SourceFields { get; set; }
    }
}
