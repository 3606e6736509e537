using DradeZo.Modules.ContentManage.Models;
using System;

namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// 内容统计时间
    /// </summary>
    public class StatisticsContentViewModel
    {
        /// <summary>
        /// 内容id
        /// </summary>
        public int ContentId { get; set; }

        /// <summary>
        /// 内容标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 发布时间
        /// </summary>
        public DateTime PublishTime { get; set; }

        /// <summary>
        /// 内容Url
        /// </summary>
        public string Url { get; set; }
    }
}
