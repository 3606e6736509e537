using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 分享内容时的图片
    /// </summary>
    public enum ShareImageType
    {
        [Display(Name = "内容的标题图片")]
        FeaturedImage = 0,

        [Display(Name = "默认图片")]
        DefaultImage = 1
    }
}
