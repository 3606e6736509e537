using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 会员投稿权限
    /// </summary>
    public enum UserGroupContributePurviewType
    {
        [Display(Name = "不允许投稿")]
        None = 0,

        [Display(Name = "所有会员组")]
        All = 1,

        [Display(Name = "指定会员组")]
        UserGroup = 2
    }
}
