using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 发稿统计的类别
    /// </summary>
    public enum StatisticalType
    {
        [Display(Name = "站点")]
        Site = 0,

        [Display(Name = "发文部门")]
        DispatchDepartment = 1,

        [Display(Name = "外部站点")]
        ExternalSite = 2,

        [Display(Name = "主站")]
        MainSite = 3,

        [Display(Name = "主站下级站点")]
        MainSiteSub = 4,

        [Display(Name = "主站外部站点")]
        MainSiteExternal = 5
    }
}
