using AutoMapper;
using Microsoft.AspNetCore.Html;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;
using System;

namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// Shared fields for content list items; PhotoViewModel and VideoViewModel derive from it and
    /// each adds its own Photos string. The status icon is carried twice: StatusIcon as
    /// IHtmlContent, which Razor writes out without HTML-encoding, and DisplayStatus as the same
    /// icon held in a plain string.
    /// </summary>
    public class BaseContentViewModel
    {
        public BaseContentViewModel()
        {
        }

        /// <summary>
        /// 由内容复制同名属性
        /// </summary>
        public BaseContentViewModel(IContent content)
        {
            new MapperConfiguration(cfg => cfg.CreateMap(content.GetType(), typeof(BaseContentViewModel))).CreateMapper().Map(content, this, content.GetType(), typeof(BaseContentViewModel));
        }

        /// <summary>
        /// 内容ID
        /// </summary>
        public int ContentId { get; set; }

        /// <summary>
        /// 所属栏目
        /// </summary>
        public virtual Node Node { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 内容状态
        /// </summary>
        public Status Status { get; set; }

        /// <summary>
        /// 状态图标
        /// </summary>
        public IHtmlContent StatusIcon { get; set; }

        /// <summary>
        /// Html类型的状态图标
        /// </summary>
        public string DisplayStatus { get; set; }

        /// <summary>
        /// 稿费
        /// </summary>
        public decimal Remuneration { get; set; }

        /// <summary>
        /// 稿费结算状态
        /// </summary>
        public RemunerationStatus RemunerationStatus { get; set; }

        /// <summary>
        /// 投稿时间
        /// </summary>
        public DateTime? SubmissionTime { get; set; }


        /// <summary>
        /// 稿件封面图
        /// </summary>
        public string FeaturedImage { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool Enable { get; set; }

        /// <summary>
        /// 内容字数
        /// </summary>
        public int? WordQuantity { get; set; }

        /// <summary>
        /// 点击数
        /// </summary>
        public int Hits { get; set; }

        /// <summary>
        /// 赞
        /// </summary>
        public int Likes { get; set; }

        /// <summary>
        /// 收藏
        /// </summary>
        public int Favorites { get; set; }

        /// <summary>
        /// 评论数
        /// </summary>
        public int CommentCount { get; set; }

        /// <summary>
        /// 页面URL
        /// </summary>
        public string ContentRouteUrl { get; set; }
    }
}
