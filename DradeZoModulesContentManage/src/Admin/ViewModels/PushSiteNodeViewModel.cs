using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// Every Id here is a string, not an int, so it must be parsed before use as a key. MoldType is
    /// nullable, so a row may have none.
    /// </summary>
    public class PushSiteNodeViewModel
    {
        /// <summary>
        /// 站群名称
        /// </summary>
        public string SiteGroupName { get; set; }
        /// <summary>
        /// 站群Id
        /// </summary>
        public string SiteGroupId { get; set; }
        /// <summary>
        /// 主站点名称
        /// </summary>
        public string SiteName { get; set; }
        /// <summary>
        /// 主站点Id
        /// </summary>
        public string TargetSiteId { get; set; }

        /// <summary>
        /// 栏目名称
        /// </summary>
        public string NodeName { get; set; }

        /// <summary>
        /// 栏目Id
        /// </summary>
        public string NodeId { get; set; }
        /// <summary>
        /// 模型类型
        /// </summary>
        public MoldType? MoldType { get; set; }
    }
}
