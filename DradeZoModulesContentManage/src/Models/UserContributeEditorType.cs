using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 会员投稿使用的编辑器
    /// </summary>
    public enum UserContributeEditorType
    {
        [Display(Name = "完整编辑器")]
        Full = 0,

        [Display(Name = "简单编辑器")]
        Simple = 1
    }
}
