using System;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Weibo.Models
{
    /// <summary>
    /// 微博账号
    /// </summary>
    public class WeiboAccount
    {
        /// <summary>
        /// 账号Id
        /// </summary>
        [Key]
        public int WeiboAccountId { get; set; }

        /// <summary>
        /// 所属站点Id
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// 账号名称
        /// </summary>
        [Display(Name = "账号名称")]
        public string Name { get; set; }

        /// <summary>
        /// 是否已通过微博平台授权
        /// </summary>
        public bool IsAuthorize { get; set; }

        /// <summary>
        /// 授权码
        /// </summary>
        public string AccessToken { get; set; }

        /// <summary>
        /// 授权码过期时间
        /// </summary>
        public DateTime? AccessTokenExpiresDate { get; set; }

        /// <summary>
        /// 账号状态
        /// </summary>
        public WeiboAccountState WeiboAccountState { get; set; }
    }
}
