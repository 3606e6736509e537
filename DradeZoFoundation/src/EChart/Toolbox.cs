/*
 * Chart toolbox. Show is always written, while a null Feature removes the feature key from the
 * JSON.
 */
using Newtonsoft.Json;

namespace DradeZo.Foundation.EChart
{
    /// <summary>
    /// 工具栏
    /// </summary>
    public class Toolbox
    {
        [JsonProperty("show")]
        public bool Show { get; set; }

        [JsonProperty("feature", NullValueHandling = NullValueHandling.Ignore)]
        public Feature Feature { get; set; }
    }
}
