using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 节点向其他站点报送（推送）内容的权限
    /// </summary>
    public enum SendPermissionType
    {
        [Display(Name = "不允许报送")]
        NotAllowSend = 0,

        [Display(Name = "允许报送到所有站点")]
        AllowAllSiteSend = 1,

        [Display(Name = "允许报送到指定站点")]
        AllowDesignatedSiteSend = 2
    }
}
