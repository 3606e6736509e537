using System;

namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// Rss模型
    /// </summary>
    public class RssViewModel
    {
        /// <summary>
        /// 稿件标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 副标题
        /// </summary>
        public string Subheading { get; set; }

        /// <summary>
        /// 发布时间
        /// </summary>
        public DateTime PublishTime { get; set; }

        /// <summary>
        /// 作者
        /// </summary>
        public string Author { get; set; }

        /// <summary>
        /// 页面URL
        /// </summary>
        public string ContentRouteUrl { get; set; }

        /// <summary>
        /// 导读
        /// </summary>
        public string Intro { get; set; }

        /// <summary>
        /// 来源
        /// </summary>
        public string CopyFrom { get; set; }

        /// <summary>
        /// 简介
        /// </summary>
        public string Description { get; set; }
    }
}
