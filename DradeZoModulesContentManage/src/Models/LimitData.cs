/*
 * Describes one entry for the article link picker: a field, its type and its display label.
 */
using Newtonsoft.Json;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    ///     文章链接选择器数据结构
    /// </summary>
    public class LimitData
    {
        /// <summary>
        /// JsonProperty maps the properties to the lowercase JSON keys field, type and label,
        /// whatever the C# casing.
        /// </summary>
        [JsonProperty(PropertyName = "field")] public string Field { get; set; }
        [JsonProperty(PropertyName = "type")] public string Type { get; set; }

        [JsonProperty(PropertyName = "label")] public string Label { get; set; }
    }
}
