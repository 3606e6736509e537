using DradeZo.Foundation.Annotations;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Models;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 内容视图模型
    /// </summary>
    [DisplayName("共享视频")]
    public class ShareVideoViewModel : BaseExtendContent, IViewContent
    {
        /// <summary>
        ///内容Id
        /// </summary>
        [GridSearch]
        [Id]
        public int ContentId { get; set; }

        /// <summary>
        /// 来源站点
        /// </summary>
        [Unmodifiable]
        [GridFilter(Label = "来源站点")]
        [IntegerSelect("来源站点", ShowForDisplay = false, ShowForEdit = false)]
        public int SiteId { get; set; }

        /// <summary>
        /// 来源站点
        /// </summary>
        [GridColumn(ComplexModelInclude = "SiteName,SiteId")]
        [SimpleText("来源站点", TemplateHint = "ExternalSite")]
        public virtual Site Site { get; set; }

        /// <summary>
        /// 共享ID
        /// </summary>
        [Integer("源Id", Hidden = true)]
        public int SourceId { get; set; }

        /// <summary>
        /// 共享表信息
        /// </summary>
        public virtual SharedData SharedData { get; set; }

        /// <summary>
        /// 础内容信息
        /// </summary>
        [GridColumn(Hidden = true)]
        public virtual IContent ContentData { get; set; }


        /// <summary>
        /// 标题
        /// </summary>
        [Required, GridSearch(ConditionalOperator.FullLike),
        GridColumn(Width = 300, Align = Align.Left),
        Text("标题", 250)]
        public string Title { get; set; }

        /// <summary>
        /// 视频地址
        /// </summary>
        [DynamicMetadata]
        [UploadFile("视频地址", "VideoVideoUrl", "NodeId, NodeIdentifier", 1000)]
        public string VideoUrl { get; set; }

        /// <summary>
        /// 视频链接地址
        /// </summary>
        [DynamicMetadata, ToolTip("使用{SiteUrl:****}可链接到指定站点，* 表示站点标识符。")]
        [LinkUrl(Watermark = "视频链接地址")]
        public string LinkUrl { get; set; }

        /// <summary>
        /// 视频简介
        /// </summary>
        [UEditor("视频简介", ToolBar = ToolBar.NoneToolbar, Height = 200), GridSearch]
        public string Intro { get; set; }

        /// <summary>
        /// 关键词
        /// </summary>
        [Keywords("关键词", "Title,Intro")]
        public string Keyword { get; set; }

        /// <summary>
        /// 视频图片
        /// </summary>
        [UploadImage("视频图片", "VideoFeaturedImage", "NodeId, NodeIdentifier", true, 1000)]
        public string FeaturedImage { get; set; }

        /// <summary>
        /// 点击数
        /// </summary>
        [Integer("点击数")]
        public int Hits { get; set; }

        /// <summary>
        /// 发布时间
        /// </summary>
        [DateTime("发布时间", DefaultValue = "Now")]
        public DateTime PublishTime { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [Unmodifiable]
        [CurrentDateTime("创建时间")]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 录入者
        /// </summary>
        [Unmodifiable]
        [CurrentAdmin("录入者")]
        public string Inputter { get; set; }

        /// <summary>
        /// 自动同步
        /// </summary>
        [Boolean("自动同步", ShowForDisplay = false, ShowForEdit = false)]
        public bool AutoSync { get; set; }

        /// <summary>
        /// 审核状态
        /// </summary>
        [GridColumn]
        [Enum("审核状态", ShowForEdit = false)]
#pragma warning disable CA1822 // 将成员标记为 static，因为可以不标记，也可编译通过
        public AuditStatus AuditStatus { get; set; }
#pragma warning restore CA1822 // 将成员标记为 static

        /// <summary>
        /// 字数
        /// </summary>
        [GridColumn(Hidden = true)]
        [Integer("字数", ShowForEdit = false, ShowForDisplay = false)]
        public int? WordQuantity { get; set; }


        #region 分站同步
        /// <summary>
        /// 下级站群Id
        /// </summary>
        [GridColumn(Hidden = true)]
        [Integer("下级站群Id", Hidden = true)]
        public int? ExternalSiteId { get; set; }

        /// <summary>
        /// 同步时间
        /// </summary>
        [GridColumn]
        [CurrentDateTime("同步时间")]
        [DisableCheckCurrent]
        public DateTime? SyncTime { get; set; }

        /// <summary>
        /// 采用标识
        /// </summary>
        [DynamicMetadata]
        [GridColumn]
        [Boolean("已采用")]
        public bool AlreadyCollection { get; set; }

        /// <summary>
        /// 是否下级站群
        /// </summary>
        [Boolean("是否下级站群", Hidden = true)]
        public bool IsExternalSite { get; set; }

        /// <summary>
        /// 搜索 失效数据
        /// </summary>
        [GridFilter(Label = "失效内容", FilterItems = "Expired:已失效;Unexpired:未失效")]
        [GridColumn(Sortable = false, CustomFormatter = "IsShowExpiryDataCollection")]
        [SimpleText("失效内容", ShowForDisplay = false, ShowForEdit = false)]
        public string ShowExpiryData { get; set; }


        /// <summary>
        /// 报送记录
        /// </summary>
        [DisplayName("报送记录")]
        [Text("报送记录", ShowForEdit = false)]
        public string SubmittingPerson { get; set; }
        #endregion


    }
}
