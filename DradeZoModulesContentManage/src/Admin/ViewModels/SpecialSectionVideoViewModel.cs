/*
 * Describes a video that belongs to a special section, as used by the admin grid, search and edit
 * forms. Each property's attributes decide whether it shows as a grid column, whether it can be
 * filtered or searched, and which editor it gets: text, upload, tree select, rich editor or date.
 * Attributes marked DynamicMetadata let other code change their metadata at run time.
 * ExcludeHistory keeps ContentId, Node, CreateTime and Inputter out of change history, and
 * Unmodifiable keeps CreateTime and Inputter fixed after they are first set.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Infrastructure.StandardData;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 栏目视频列表视图模型 SpecialSectionVideoViewModel
    /// </summary>
    [DisplayName("栏目视频")]
    public class SpecialSectionVideoViewModel : BaseExtendContent, ISpecialSectionContent
    {
		/// <summary>
		/// The identity key. The grid can filter and search on it, and it is kept out of history.
		/// </summary>
		[ExcludeHistory, Id, GridFilter, GridSearch]
		public int ContentId { get; set; }

        /// <summary>
        /// A complex column that shows the section's name and id.
        /// </summary>
        [GridColumn("所属栏目", Width = 60, ComplexModelInclude = "SpecialSectionName,SpecialSectionId")]
        public SpecialSection BelongSection { get; set; }

        /// <summary>
        /// Required, and searched with a Like operator, so part of a title matches.
        /// </summary>
        [Required, GridColumn(Width = 400, Align = Align.Left), GridSearch(ConditionalOperator.Like), Text("标题", 400)]
        public string Title { get; set; }

	    /// <summary>
        ///视频地址
        ///</summary>
        [GridColumn, DynamicMetadata, UploadFile("视频地址", "VideoVideoUrl", "NodeId, NodeIdentifier", 1000)]
        public string VideoUrl { get; set; }
		
        /// <summary>
        ///视频链接地址
        ///</summary>
        [GridColumn(Hidden = true), DynamicMetadata, ToolTip("使用{SiteUrl:****}可链接到指定站点，* 表示站点标识符。"), LinkUrl(Watermark = "视频链接地址")]
        public string LinkUrl { get; set; }

        /// <summary>
        ///节点编号
        ///</summary>
        [GridFilter(Label = "所属节点", IsTreeFilter = true), GridColumn, SuperordinateId(ShowForEdit = true, Modifiable = true), TreeSelect("所属节点")]
        public int? NodeId { get; set; }

        /// <summary>
        /// Shows the node name in the grid and links to the video management page for that node
        /// through the NodeId placeholder. NodeId, not this navigation property, is the field that
        /// is edited.
        /// </summary>
        [GridColumn("所属节点", Order = 3, ComplexModelInclude = "NodeName,NodeId", ComplexModelLink = "!/ContentManage/Video/Manage?superordinateId={NodeId}"),ExcludeHistory]
        public virtual Node Node { get; set; }

        /// <summary>
        ///视频简介
        ///</summary>
		[GridColumn, GridSearch, UEditor("视频简介")]
        public string Intro { get; set; }

		/// <summary>
        ///视频关键词
        ///</summary>
        [Keywords("关键词", "Title,Intro")]
        public string Keyword { get; set; }

		/// <summary>
        ///视频图片
        ///</summary>
        [GridColumn, UploadImage("视频图片", "VideoFeaturedImage", "NodeId, NodeIdentifier", true, 1000)]
        public string FeaturedImage { get; set; }
        
        /// <summary>
        ///点击次数
        ///</summary>
        [GridColumn, Integer("点击数")]
        public int Hits { get; set; }

        /// <summary>
        ///优先级
        ///</summary>
        [Integer("优先级", 0, 99), ToolTip("99为最高优先级，内容会优先显示。")]
        public int Priority { get; set; }

        ///<summary>
        ///审核状态
        ///</summary>
        [GridColumn, DynamicMetadata, GridFilter, Enum("审核状态", SelectUIType.DynamicEnumRadioGroup, ShowForEdit = false)]
        public Status Status { get; set; }

        ///<summary>
        ///发布时间
        ///</summary>
        [GridColumn, DateTime("发布时间", DefaultValue="Now"), GridFilter]
        public System.DateTime PublishTime { get; set; }

        
        /// <summary>
        /// A hidden grid column that holds the content object behind the video through the IContent
        /// interface.
        /// </summary>
        [GridColumn(Hidden = true)]
        public IContent ContentData { get; set; }

	    /// <summary>
        ///创建时间
        ///</summary>
		[ExcludeHistory, Unmodifiable(), CurrentDateTime("创建时间"), GridColumn]
        public System.DateTime CreateTime { get; set; }

		/// <summary>
        ///录入者
        ///</summary>
		[ExcludeHistory, Unmodifiable()]
        [GridSearch, CurrentAdmin("录入者")]
        public string Inputter { get; set; }

        /// <summary>
        ///内容页模板
        ///</summary>
        [DynamicMetadata, ViewPath("内容页模板", ViewPathType = ViewPathType.File)]
        public string ContentViewPath { get; set; }
	}
}
