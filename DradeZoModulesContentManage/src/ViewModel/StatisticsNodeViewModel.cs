using DradeZo.Modules.ContentManage.Models;
using System;

namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// 栏目更新情况
    /// </summary>
    public class StatisticsNodeViewModel
    {
        /// <summary>
        /// 栏目id
        /// </summary>
        public int NodeId { get; set; }

        /// <summary>
        /// 栏目名称
        /// </summary>
        public string NodeName { get; set; }

        /// <summary>
        /// 更新周期天数
        /// </summary>
        public int CycleDays { get; set; }

        /// <summary>
        /// 最近更新时间
        /// </summary>
        public DateTime? LastDate { get; set; }

        /// <summary>
        /// 本周更新
        /// </summary>
        public int RecentUpdateCount { get; set; }

        /// <summary>
        /// 栏目URL
        /// </summary>
        public string Url { get; set; }
    }
}
