/*
 * Holds a chart's series rules and round-trips them through JSON text with Json.NET; JsonIgnore
 * keeps Serialized out of its own output.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DradeZo.Foundation.WebChart
{
    /// <summary>
    /// 图表的系列
    /// </summary>
    public class SeriesConstraint
    {
        public List<SeriesRule> Rules { get; set; } = new List<SeriesRule>();

        /// <summary>
        /// 序列化后的文本（JSON）
        /// </summary>
        [JsonIgnore]
        public string Serialized => JsonConvert.SerializeObject(this);

        /// <summary>
        /// 由序列化的文本还原；为空时没有系列
        /// </summary>
        public static SeriesConstraint Create(string serialized)
        {
            // Blank text gives an empty rule list, and so does JSON that reads as null; malformed
            // JSON throws from the deserializer.
            return string.IsNullOrWhiteSpace(serialized) ? new SeriesConstraint() : JsonConvert.DeserializeObject<SeriesConstraint>(serialized) ?? new SeriesConstraint();
        }
    }
}
