/*
 * Tooltip settings. Show and borderRadius are always written, and trigger is written only when
 * set.
 */
using Newtonsoft.Json;

namespace DradeZo.Foundation.EChart
{
    /// <summary>
    /// 提示框
    /// </summary>
    public class Tooltip
    {
        [JsonProperty("show")]
        public bool Show { get; set; }

        /// <summary>
        /// 触发方式：item 或 axis
        /// </summary>
        [JsonProperty("trigger", NullValueHandling = NullValueHandling.Ignore)]
        public string Trigger { get; set; }

        /// <summary>
        /// An int that defaults to 0, so a radius of 0 is sent unless a caller gives another value.
        /// </summary>
        [JsonProperty("borderRadius")]
        public int BorderRadius { get; set; }
    }
}
