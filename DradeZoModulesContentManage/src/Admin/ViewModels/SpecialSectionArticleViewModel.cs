using DradeZo.Foundation.Annotations;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 专题文章视图模型
    /// </summary>
    [DisplayName("栏目文章")]
    public class SpecialSectionArticleViewModel : BaseExtendContent, ISpecialSectionContent
    {
        /// <summary>
        ///内容Id
        /// </summary>
        [Id]
        public int ContentId { get; set; }

        /// <summary>
        /// 所属节点
        /// </summary>
        [GridColumn("所属节点", Width = 60, Order = 3)]
        public virtual Node Node { get; set; }

        /// <summary>
        /// 所属栏目
        /// </summary>
        [GridColumn("所属栏目", ComplexModelInclude = "SpecialSectionName", Width = 60)]
        public SpecialSection BelongSection { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        [GridSearch, GridColumn(Width = 400, Align = Align.Left, Link = "Details", Visited = true),
        Text("标题", 400)]
        public string Title { get; set; }

        /// <summary>
        /// 正文
        /// </summary>
        [GridSearch]
        [DynamicMetadata]
        [UEditor("内容", EnableImageDown = true, Height = 300, AutoHeightEnabled = true, ShowForEdit = false, UploadProviderKey = "ArticleContent")]
        public string Content { get; set; }

        /// <summary>
        /// 链接地址
        /// </summary>
        [DynamicMetadata]
        [GridColumn(Hidden = true)]
        [LinkUrl(Watermark = "文章链接地址", ShowForEdit = false), ToolTip("使用{SiteUrl:****}可链接到指定站点，* 表示站点标识符。")]
        public string LinkUrl { get; set; }

        /// <summary>
        /// 内容简介
        /// </summary>
        [GridSearch]
        [MultilineText("", 4000)]
        public string Intro { get; set; }

        /// <summary>
        /// 关键词
        /// </summary>
        [Keywords("关键词", "Title,Content")]
        public string Keyword { get; set; }

        /// <summary>
        /// 作者
        /// </summary>
        [Text("作者", 100)]
        public string Author { get; set; }

        /// <summary>
        /// 文章来源
        /// </summary>
        [Text("来源", 100)]
        public string CopyFrom { get; set; }

        /// <summary>
        /// 首页图片
        /// </summary>
        [UploadImage("首页图片", "ArticleFeaturedImage", "NodeId, NodeIdentifier", true, 1000)]
        public string FeaturedImage { get; set; }

        /// <summary>
        /// 点击数
        /// </summary>
        [Integer("点击数")]
        public int Hits { get; set; }

        /// <summary>
        /// 发布时间
        /// </summary>
        [GridColumn]
        [DateTime("发布时间", DefaultValue = "Now")]
        public DateTime PublishTime { get; set; }



        /// <summary>
        /// 础内容信息
        /// </summary>
        public IContent ContentData { get; set; }

        /// <summary>
        /// 录入者
        /// </summary>
        [GridSearch]
        [Unmodifiable]
        [CurrentAdmin("录入者")]
        public string Inputter { get; set; }

    }
}
