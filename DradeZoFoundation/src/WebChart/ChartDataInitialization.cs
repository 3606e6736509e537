/*
 * Fills an ECharts option with legend, axes and series built from per-category data, then
 * serializes it with Json.NET. Series names and colours come from the constraint rules when there
 * are any. Otherwise the series count is the longest Series list and names are numbered. Pie
 * charts get one pie per series and no axes; other chart types share a category axis and a value
 * axis.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.EChart;
using Newtonsoft.Json;

namespace DradeZo.Foundation.WebChart
{
    /// <summary>
    /// 把图表数据填入 ECharts 配置并序列化
    /// </summary>
    public static class ChartDataInitialization
    {
        /// <summary>
        /// 按图表类型生成坐标轴、图例与系列，返回配置的 JSON 文本
        /// </summary>
        public static string ChartOptionDataInitialization(Option option, ChartType chartType, IEnumerable<ChartData> chartDatas, SeriesConstraint seriesConstraint)
        {
            option ??= new Option();
            var data = (chartDatas ?? Enumerable.Empty<ChartData>()).ToList();
            var rules = seriesConstraint?.Rules ?? new List<SeriesRule>();
            // For example, with no rules and categories holding 2 and 3 values, there are three
            // series. Missing values read as 0 through Value.
            var seriesCount = rules.Count > 0 ? rules.Count : data.Select(d => d.Series?.Count ?? 0).DefaultIfEmpty(0).Max();
            var categories = data.Select(d => d.Category ?? "未指定").ToList();
            // An index past the rules, such as i = 2 with two rules, gives "系列3" and no colour.
            string SeriesName(int i) => i < rules.Count ? rules[i].DisplayName : "系列" + (i + 1);
            string SeriesColor(int i) => i < rules.Count ? rules[i].Color : null;
            int Value(ChartData d, int i) => d.Series != null && i < d.Series.Count ? d.Series[i] : 0;
            option.Legend = new { data = Enumerable.Range(0, seriesCount).Select(SeriesName).ToList() };
            option.Series = new List<object>();
            if (chartType == ChartType.Pie)
            {
                option.XAxis = null;
                option.YAxis = null;
                // Each slice is a category, so the legend lists categories and replaces the
                // series-name legend set above.
                option.Legend = new { data = categories };
                for (var i = 0; i < seriesCount; i++)
                {
                    option.Series.Add(new { name = SeriesName(i), type = "pie", radius = "55%", data = data.Select(d => new { name = d.Category ?? "未指定", value = Value(d, i) }).ToList() });
                }
                // Nulls are not ignored here, so the cleared axes appear as null in the JSON.
                return JsonConvert.SerializeObject(option);
            }
            var categoryAxis = new { type = "category", data = categories };
            var valueAxis = new { type = "value" };
            var horizontal = chartType == ChartType.HorizontalBar;
            // A horizontal bar swaps the axes, putting categories on Y and values on X.
            option.XAxis = horizontal ? (object)valueAxis : categoryAxis;
            option.YAxis = horizontal ? (object)categoryAxis : valueAxis;
            var type = chartType == ChartType.Line ? "line" : "bar";
            for (var i = 0; i < seriesCount; i++)
            {
                var color = SeriesColor(i);
                option.Series.Add(new
                {
                    name = SeriesName(i),
                    type,
                    itemStyle = string.IsNullOrEmpty(color) ? null : new { color },
                    data = data.Select(d => Value(d, i)).ToList()
                });
            }
            // Nulls are omitted, so a series without a colour carries no itemStyle.
            return JsonConvert.SerializeObject(option, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
        }
    }
}
