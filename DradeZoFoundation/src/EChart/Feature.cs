/*
 * Toolbox feature settings whose magicType text goes into the chart JSON unquoted.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DradeZo.Foundation.EChart
{
    /// <summary>
    /// 工具栏的功能
    /// </summary>
    public class Feature
    {
        /// <summary>
        /// 切换图表类型的设置，原样写入（JavaScript 对象文本，如 {type: ['line', 'bar']}）
        /// </summary>
        [JsonIgnore]
        public string MagicType { get; set; }

        /// <summary>
        /// Json.NET serializes this private property because of its JsonProperty attribute. A blank
        /// or whitespace MagicType gives null, so the magicType key is dropped. Any other value is
        /// trimmed and written as raw script text through JRaw.
        /// </summary>
        [JsonProperty("magicType", NullValueHandling = NullValueHandling.Ignore)]
        private JRaw MagicTypeRaw => string.IsNullOrWhiteSpace(MagicType) ? null : new JRaw(MagicType.Trim());
    }
}
