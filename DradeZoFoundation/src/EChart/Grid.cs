/*
 * Margins of the plotting area, written as the ECharts grid object. Each side left null is omitted
 * from the JSON, so the chart falls back to its own default for that side.
 */
using Newtonsoft.Json;

namespace DradeZo.Foundation.EChart
{
    /// <summary>
    /// 图表绘图区在容器中的边距
    /// </summary>
    public class Grid
    {
        [JsonProperty("left", NullValueHandling = NullValueHandling.Ignore)]
        public string Left { get; set; }

        [JsonProperty("right", NullValueHandling = NullValueHandling.Ignore)]
        public string Right { get; set; }

        [JsonProperty("top", NullValueHandling = NullValueHandling.Ignore)]
        public string Top { get; set; }

        [JsonProperty("bottom", NullValueHandling = NullValueHandling.Ignore)]
        public string Bottom { get; set; }

        /// <summary>
        /// This has no null handling and is not nullable, so it is always written. It defaults to
        /// true, which keeps axis labels inside the margins unless a caller sets it to false.
        /// </summary>
        [JsonProperty("containLabel")]
        public bool ContainLabel { get; set; } = true;
    }
}
