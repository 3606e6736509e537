using System;
namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// Holds names and a time only, with no Ids, so a row can be shown but not looked up.
    /// </summary>
    public class PublicInformationCollectionTrackViewModel
    {
        /// <summary>
        /// 站点
        /// </summary>
        public string SiteName { get; set; }
        /// <summary>
        /// 信息来源
        /// </summary>
        public string DepartmentName { get; set; }
        /// <summary>
        /// 信息类型
        /// </summary>
        public string SubjectCategoryName { get; set; }
        /// <summary>
        /// 采集时间
        /// </summary>
        public DateTime CollectionDateTime { get; set; }
    }
}
