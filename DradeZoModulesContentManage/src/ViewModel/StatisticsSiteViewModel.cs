using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// 各站更新情况
    /// </summary>
    public class StatisticsSiteViewModel
    {
        /// <summary>
        /// 站点Id
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// 站点名称
        /// </summary>
        public string SiteName { get; set; }

        /// <summary>
        /// 节点集合
        /// </summary>
        public IEnumerable<StatisticsNodeViewModel> Nodes { get; set; }
    }
}
