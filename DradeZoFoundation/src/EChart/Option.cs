/*
 * The top-level ECharts option. Title, Tooltip, Toolbox and Grid are nested typed objects, while
 * legend, axes and series are untyped, and every member marked to ignore nulls is left out while
 * null. InitOption gives a starting option with legend, axes and series still null, so they appear
 * only once they are set.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DradeZo.Foundation.EChart
{
    /// <summary>
    /// ECharts 图表的配置项（序列化后交给页面中的 echarts.setOption）
    /// </summary>
    public class Option
    {
        [JsonProperty("title", NullValueHandling = NullValueHandling.Ignore)]
        public Title Title { get; set; }

        [JsonProperty("tooltip", NullValueHandling = NullValueHandling.Ignore)]
        public Tooltip Tooltip { get; set; }

        [JsonProperty("toolbox", NullValueHandling = NullValueHandling.Ignore)]
        public Toolbox Toolbox { get; set; }

        [JsonProperty("grid", NullValueHandling = NullValueHandling.Ignore)]
        public Grid Grid { get; set; }

        /// <summary>
        /// This is always written, and its default of false turns chart animation off unless a
        /// caller sets it.
        /// </summary>
        [JsonProperty("animation")]
        public bool Animation { get; set; }

        /// <summary>
        /// Typed as object, so an anonymous object, dictionary or array is serialized as it stands.
        /// The axes below work the same way.
        /// </summary>
        [JsonProperty("legend", NullValueHandling = NullValueHandling.Ignore)]
        public object Legend { get; set; }

        [JsonProperty("xAxis", NullValueHandling = NullValueHandling.Ignore)]
        public object XAxis { get; set; }

        [JsonProperty("yAxis", NullValueHandling = NullValueHandling.Ignore)]
        public object YAxis { get; set; }

        [JsonProperty("series", NullValueHandling = NullValueHandling.Ignore)]
        public List<object> Series { get; set; }

        /// <summary>
        /// 新图表的默认配置：显示标题、提示框与工具栏，绘图区含坐标轴标签
        /// </summary>
        public static Option InitOption()
        {
            // Feature starts empty and Grid has ContainLabel true. The toolbox therefore
            // serializes as {"show":true,"feature":{}} until MagicType is set, and the title as
            // {"text":null,"show":true}.
            return new Option
            {
                Title = new Title { Show = true },
                Tooltip = new Tooltip { Show = true, Trigger = "axis" },
                Toolbox = new Toolbox { Show = true, Feature = new Feature() },
                Grid = new Grid()
            };
        }
    }
}
