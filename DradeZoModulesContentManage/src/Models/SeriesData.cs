/*
 * Describes one chart series for JSON output, and the Newtonsoft JsonProperty attributes write its
 * members under the lower-case names field, type, label and options.
 */
using Newtonsoft.Json;
using System;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// Options is typed as object, so Newtonsoft serializes whatever object is assigned to it under
    /// "options".
    /// </summary>
    public class SeriesData
    {
        /// <summary>
        /// Y轴字段
        /// </summary>
        [JsonProperty(PropertyName = "field")]
        public string Field { get; set; }

        /// <summary>
        /// 图表的类型，其值可以为：line、area、area-stack、bar、column、stepline、pie
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        /// <summary>
        /// 数据项（用于饼图）
        /// </summary>
        [JsonProperty(PropertyName = "label")]
        public string Label { get; set; }

        /// <summary>
        /// 图表其他配置项
        /// </summary>
        [JsonProperty(PropertyName = "options")]
        public object Options { get; set; }
    }
}
