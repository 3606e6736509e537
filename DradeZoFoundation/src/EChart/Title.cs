/*
 * Chart title. Text has no null handling, so a null Text is written as null rather than omitted.
 */
using Newtonsoft.Json;

namespace DradeZo.Foundation.EChart
{
    /// <summary>
    /// 图表标题
    /// </summary>
    public class Title
    {
        [JsonProperty("text")]
        public string Text { get; set; }

        [JsonProperty("show")]
        public bool Show { get; set; }
    }
}
