using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 专题类型
    /// </summary>
    public enum SpecialType
    {
        [Display(Name = "内容专题")]
        Content = 0,

        [Display(Name = "链接专题")]
        Link = 1
    }
}
