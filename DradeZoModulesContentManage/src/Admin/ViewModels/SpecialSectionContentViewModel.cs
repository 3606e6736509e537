/*
 * Describes one content item of a special section for the admin side. Annotated properties give
 * the node, section, title, link, summary, keywords, hit count, priority, publish and creation
 * times, inputter and content-page template used by the grid and edit forms. Priority is declared
 * with bounds 0 and 99, and its tooltip marks 99 as shown first. CreateTime and Inputter are
 * unmodifiable and excluded from history. The model carries no extension fields of its own, as
 * GetExtendFields shows.
 */
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Html;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 栏目内容
    /// </summary>
    [DisplayName("栏目内容")]
    public class SpecialSectionContentViewModel : BaseExtendContent, ISpecialSectionContent
    {
        /// <summary>
        ///内容Id
        /// </summary>
        [Id]
        public int ContentId { get; set; }

        /// <summary>
        /// 所属节点
        /// </summary>
        [GridColumn("所属节点", ComplexModelInclude = "NodeName", Order = 3, Width = 60)]
        public virtual Node Node { get; set; }

        /// <summary>
        /// 所属栏目
        /// </summary>
        [GridColumn("所属栏目", ComplexModelInclude = "SpecialSectionName", Width = 60)]
        public SpecialSection BelongSection { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        [LegendAttribute("基本信息")]
        [GridSearch(ConditionalOperator.FullLike),
        GridColumn(Width = 400, Align = Align.Left, Link = "Details", Visited = true),
        Required, Text("标题", 400)]
        public string Title { get; set; }

        /// <summary>
        /// 链接地址
        /// </summary>
        [GridColumn(Hidden = true)]
        [DynamicMetadata]
        [LinkUrl(Watermark = "内容链接地址")]
        [ToolTip("使用{SiteUrl:****}可链接到指定站点，* 表示站点标识符。")]
        public string LinkUrl { get; set; }

        /// <summary>
        /// 概述
        /// </summary>
        [GridSearch]
        [MultilineText("", 4000)]
        public string Intro { get; set; }

        /// <summary>
        /// 关键词
        /// </summary>
        [Keywords("关键词", "Title,Intro")]
        public string Keyword { get; set; }

        /// <summary>
        /// 点击数
        /// </summary>
        [Integer("点击数")]
        public int Hits { get; set; }

        /// <summary>
        /// 优先级
        /// </summary>
        [ToolTip("99为最高优先级，内容会优先显示。")]
        [Integer("优先级", 0, 99)]
        public int Priority { get; set; }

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
        /// 创建时间
        /// </summary>
        [ExcludeHistory]
        [Unmodifiable]
        [GridColumn]
        [CurrentDateTime("创建时间")]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 录入者
        /// </summary>
        [ExcludeHistory]
        [Unmodifiable]
        [GridSearch]
        [CurrentAdmin("录入者")]
        public string Inputter { get; set; }


        /// <summary>
        /// 内容页模板
        /// </summary>
        [DynamicMetadata]
        [ViewPath("内容页模板")]
        public string ContentViewPath { get; set; }

        /// <summary>
        /// Supplies the extension fields for this content type. This model declares none, so
        /// callers always get an empty sequence and any loop over it does nothing.
        /// </summary>
        public IEnumerable<ContentExtendField> GetExtendFields()
        {
            // A new list is built on every call, so a caller that adds to the returned list does
            // not affect later calls.
            return new List<ContentExtendField>();
        }
    }
}
