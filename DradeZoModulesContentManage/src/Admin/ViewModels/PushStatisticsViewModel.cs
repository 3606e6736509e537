using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 内容推送统计模型
    /// </summary>
    public class PushStatisticsViewModel
    {
        /// <summary>
        /// 主站ID
        /// </summary>
        public int SiteId { get; set; }
        /// <summary>
        /// 主站名称
        /// </summary>
        public string SiteName { get; set; }
        /// <summary>
        /// 类型ID
        /// </summary>
        public int CategoryId { get; set; }
        /// <summary>
        /// 类型名称
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// 接收量
        /// </summary>
        public int AcceptCount { get; set; }
        /// <summary>
        /// 使用量
        /// </summary>
        public int UseCount { get; set; }
        /// <summary>
        /// 报送量
        /// </summary>
        public int PushCount { get; set; }
        /// <summary>
        /// 站点被使用数量
        /// </summary>
        public int ByUseCount { get; set; }
        /// <summary>
        /// 按站点统计还是按站点接口统计的标记
        /// </summary>
        public int SiteOrSiteInterface { get; set; }
        /// <summary>
        /// 接收的内容类型
        /// </summary>
        public string ReceiveMoldTypeList { get; set; }
        /// <summary>
        /// 采用的内容类型
        /// </summary>
        public string UsingMoldTypeList { get; set; }
    }
}
