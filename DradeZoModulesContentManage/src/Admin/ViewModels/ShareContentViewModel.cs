using System;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.DataCenter.Models;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Models;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{

    /// <summary>
    /// <c>共享内容视图基类</c>
    /// </summary>
    public class ShareContentViewModel : BaseExtendContent, IViewContent
    {
        #region 实现IViewConent接口成员

        /// <summary>
        ///  ContentId
        /// </summary>
        [GridSearch]
        [GridColumn]
        [Id]
        public int ContentId { get; set; }


        /// <summary>
        /// SiteId
        /// </summary>
        [Unmodifiable]
        [GridFilter(Label = "来源站点")]
        [IntegerSelect("来源站点", ShowForDisplay = false, TemplateHint = "ExternalSite")]
        public int SiteId { get; set; }

        /// <summary>
        /// 站点
        /// </summary>
        [GridColumn(ComplexModelInclude = "SiteName,SiteId", Sortable = false, CustomFormatter = "externalSiteId")]
        [SimpleText("来源站点", TemplateHint = "ExternalSite")]
        public virtual Site Site { get; set; }


        /// <summary>
        /// 源数据Id
        /// </summary>
        [Integer("源Id", Hidden = true)]
        public int SourceId { get; set; }

        /// <summary>
        /// 共享数据
        /// </summary>
        public SharedData SharedData { get; set; }

        /// <summary>
        /// 内容数据
        /// </summary>
        public IContent ContentData { get; set; }
        #endregion

        #region ShareContent成员

        /// <summary>
        /// 标题
        /// </summary>
        [Required]
        [GridSearch(ConditionalOperator.Like)]
        [GridColumn(Width = 300, Align = DradeZo.Foundation.Annotations.Align.Left, Link = "Details", Sortable = false)]
        [Text("标题", 250)]
        public string Title { get; set; }

        /// <summary>
        /// 链接地址
        /// </summary>
        [DynamicMetadata]
        [ToolTip("使用{SiteUrl:****}可链接到指定站点，* 表示站点标识符。")]
        [LinkUrl(Watermark = "内容链接地址")]
        [GridColumn(Hidden = true)]
        public string LinkUrl { get; set; }

        /// <summary>
        /// 引言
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
        /// 点击量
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
        [GridSearch]
        [CurrentAdmin("录入者")]
        public string Inputter { get; set; }
        #endregion

        #region 自动同步系统添加

        /// <summary>
        /// 自动同步
        /// </summary>
        [Boolean("自动同步", ShowForDisplay = false, ShowForEdit = false)]
        public bool AutoSync { get; set; }

        #endregion

        #region  实体没有、持久层没有映射的属性

        /// <summary>
        /// 审核状态
        /// </summary>
        [GridColumn(Sortable = false)]
        [Enum( "审核状态",ShowForEdit = false)]
        public AuditStatus AuditStatus { get; set; }

        /// <summary>
        /// 字数
        /// </summary>
        [GridColumn(Hidden = true)]
        [Integer("字数",ShowForEdit = false,ShowForDisplay = false)]
        public int? WordQuantity { get; set; }

        /// <summary>
        /// 下级站群ID
        /// </summary>
        [GridColumn(Hidden = true)]
        [Integer("下级站群Id", Hidden = true)]
        public int? ExternalSiteId { get; set; }

        /// <summary>
        /// 同步时间
        /// </summary>
        [GridColumn]
        [CurrentDateTime("同步时间"), DisableCheckCurrent]
        public DateTime? SyncTime { get; set; }

        /// <summary>
        /// 是否已采用
        /// </summary>
        [DynamicMetadata]
        [GridColumn(CustomFormatter = "IsAlreadyCollection", Sortable = false)]
        [Boolean("已采用")]
        public bool AlreadyCollection { get; set; }

        /// <summary>
        /// 是否是下级站群
        /// </summary>
        [Boolean("是否下级站群", Hidden = true)]
        public bool IsExternalSite { get; set; }
        /// <summary>
        /// 是否显示失效内容
        /// </summary>
        [GridFilter(Label = "失效内容", FilterItems = "Expired:已失效;Unexpired:未失效")]
        [GridColumn(CustomFormatter = "IsShowExpiryDataCollection", Sortable = false)]
        [SimpleText("失效内容", ShowForDisplay = false, ShowForEdit = false)]
        public string ShowExpiryData { get; set; }


        /// <summary>
        /// A plain string with a DisplayName and a Text attribute whose ShowForEdit is false; no
        /// member of this class reads or sets it, so its value comes entirely from whoever fills
        /// the model.
        /// </summary>
        [DisplayName("报送记录")]
        [Text("报送记录", ShowForEdit = false)]
        public string SubmittingPerson { get; set; }
        #endregion
    }
}
