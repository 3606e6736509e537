using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Weibo.Admin.ViewModels
{
    /// <summary>
    /// 推送微博的视图模型
    /// </summary>
    public class WeiboViewModel
    {
        /// <summary>
        /// 文章Id
        /// </summary>
        public int ArticleId { get; set; }

        /// <summary>
        /// 微博账号Id
        /// </summary>
        [Display(Name = "微博账号")]
        public int WeiboAccountId { get; set; }

        /// <summary>
        /// 微博内容
        /// </summary>
        [Display(Name = "微博内容")]
        public string Intro { get; set; }

        /// <summary>
        /// 配图
        /// </summary>
        [Display(Name = "配图")]
        public string FeaturedImage { get; set; }

        /// <summary>
        /// 微博账号授权码
        /// </summary>
        public string AccessToken { get; set; }
    }
}
