using System.Collections.Generic;

namespace DradeZo.Foundation.WebChart
{
    /// <summary>
    /// 图表中一个分类的各系列数值
    /// </summary>
    public class ChartData
    {
        /// <summary>
        /// 分类（横轴的一项）
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        /// 各系列的数值，与系列约束的规则一一对应
        /// </summary>
        public List<int> Series { get; set; } = new List<int>();
    }
}
