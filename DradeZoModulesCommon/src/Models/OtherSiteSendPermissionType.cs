/*
 * Values 0 to 2 set whether a site accepts pushes from no site, any site, or designated sites
 * only.
 */
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 站点接受其他站点报送的方式
    /// </summary>
    public enum OtherSiteSendPermissionType
    {
        [Display(Name = "关闭")]
        Close = 0,

        [Display(Name = "允许所有站点")]
        AllowAllSiteSend = 1,

        [Display(Name = "允许指定站点")]
        AllowApplySend = 2
    }
}
