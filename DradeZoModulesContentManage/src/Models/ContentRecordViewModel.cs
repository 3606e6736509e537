using System;
using System.Collections.Generic;
using DradeZo.Foundation.Upload;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 会员浏览、点赞、收藏记录中的一条内容
    /// </summary>
    public class ContentRecordViewModel
    {
        public int ContentId { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// 记录时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        public string ContentRouteUrl { get; set; }

        public string LinkUrl { get; set; }

        public int? MoldId { get; set; }

        public string NodeName { get; set; }

        public string FeaturedImage { get; set; }

        public int Likes { get; set; }

        public int Favorites { get; set; }

        /// <summary>
        /// 图片内容的图片列表
        /// </summary>
        public IList<PhotoParameters> PhotosList { get; set; }

        /// <summary>
        /// 视频内容用于取封面的视频地址
        /// </summary>
        public string VideoUrlForCoverImage { get; set; }
    }
}
