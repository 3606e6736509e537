using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 信息分类
    /// </summary>
    public enum ContentCategory
    {
        /// <summary>
        /// 文章
        /// </summary>
        [Display(Name = "文章")] Article = 0,

        /// <summary>
        /// 内容
        /// </summary>
        [Display(Name = "内容")] Content = 1,

        /// <summary>
        /// 图片
        /// </summary>
        [Display(Name = "图片")] Photo = 2,

        /// <summary>
        /// 视频
        /// </summary>
        [Display(Name = "视频")] Video = 3,

        /// <summary>
        /// 公开信息
        /// </summary>
        [Display(Name = "公开信息")] PublicInformation = 4,

        /// <summary>
        /// 档案
        /// </summary>
        [Display(Name = "档案")] Archive = 5
    }
}
