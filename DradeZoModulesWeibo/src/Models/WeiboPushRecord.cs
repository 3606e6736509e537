using System;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Weibo.Models
{
    /// <summary>
    /// 微博推送记录
    /// </summary>
    public class WeiboPushRecord
    {
        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public int WeiboPushRecordId { get; set; }

        /// <summary>
        /// 微博账号Id
        /// </summary>
        public int WeiboAccountId { get; set; }

        /// <summary>
        /// 微博平台返回的微博Id
        /// </summary>
        public string WeiboId { get; set; }

        /// <summary>
        /// 微博内容
        /// </summary>
        public string Intro { get; set; }

        /// <summary>
        /// 配图
        /// </summary>
        public string FeaturedImage { get; set; }

        /// <summary>
        /// 推送人
        /// </summary>
        public string Pusher { get; set; }

        /// <summary>
        /// 推送时间
        /// </summary>
        public DateTime PushTime { get; set; }
    }
}
