/*
 * Holds one content item for a selection list: its id, title, body content, node, timed publish
 * time, archive and Weibo-push flags, audit step status and the flag for return to re-review.
 * Title and NodeId go through backing fields that pass values straight through, and every other
 * member is an auto-property, so each value reads back as last assigned.
 */
namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    using DradeZo.Foundation.Annotations;
    using DradeZo.Foundation.Html;
    using DradeZo.Modules.ContentManage.Models;
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Plain data holder with no constructor or logic; Node and NodeId are separate properties, so
    /// assigning one never updates the other.
    /// </summary>
    public class KnowledgeRepositorySelectedViewModel
    {
        /// <summary>
        /// Id
        /// </summary>
        [Id]
        public int ContentId { get; set; }
        /// <summary>
        /// Backing field for Title; ConvertFullwidth on the Text attribute is metadata only, so a
        /// value set here is stored unchanged.
        /// </summary>
        private string _Title;
        /// <summary>
        /// 标题
        /// </summary>
        [GridColumn(Width = 608, Align = Align.Left, CustomFormatter = "tagformattertitleandcontent", Visited = true, Order = 2)]
        [Text("推荐内容", 300, ShowForEdit = false, Watermark = "标题", ConvertFullwidth = true)]
        [GridSearch(Label = "标题")]
        public string Title
        {
            get { return _Title; }
            // Stores the title as given, with no length check against the 300 declared on the
            // attribute.
            set { _Title = value; }
        }
        /// <summary>
        /// 内容
        /// </summary>
        [GridColumn(Hidden = true, CustomFormatter = "tagformattertitleandcontent")]
        [UEditor("内容", Height = 300, ToolBar = ToolBar.Simple, ShowForEdit = false, EnableImageDown = true, AutoHeightEnabled = true, UploadProviderKey = "ArticleContent")]
        public string Content { get; set; }

        /// <summary>
        /// 定时发布时间
        /// </summary>
        [GridColumn(Hidden = true)]
        [DateTime("定时发布时间", ShowForEdit = false)]
        public DateTime? TimedPublishTime { get; set; }

        /// <summary>
        /// <c>true</c> 表示已归档;
        /// <c>false</c> 表示尚未归档.
        /// </summary>
        [GridColumn(Hidden = true)]
        [Boolean("归档状态", TrueText = "已归档", FalseText = "未归档", ShowForEdit = false)]
        public bool Archived { get; set; }

        /// <summary>
        /// 是否推送到微博
        /// </summary>
        [GridColumn(Hidden = true)]
        [Boolean("是否推送到微博", ShowForEdit = false)]
        public bool PushToWeibo { get; set; }

        /// <summary>
        /// 所属节点
        /// </summary>
        [GridColumn("所属节点", Hidden = true)]
        [ExcludeHistory]
        public virtual Node Node { get; set; }

        /// <summary>
        /// Backing field for NodeId; it is null until assigned, and the multiple-node TreeSelect
        /// hint does not change the single nullable int held here.
        /// </summary>
        private int? _NodeId;
        /// <summary>
        /// 所属节点
        /// </summary>
        [DynamicMetadata]
        [SuperordinateId(ShowForEdit = true, Modifiable = true)]
        [TreeSelect("所属节点", TemplateHint = nameof(SelectUIType.MultipleNodeSelect))]
        public int? NodeId
        {
            get { return _NodeId; }
            // Accepts any node id or null without checking that the node exists.
            set { _NodeId = value; }
        }
        /// <summary>
        /// 审核步骤状态
        /// <c>0</c>没有进入审核流程，需要提交一次内容才会开启；
        /// <c>1</c>发布状态，不占用当前审核步骤；
        /// <c>2</c>正常审核步骤
        /// </summary>
        [GridColumn(Hidden = true)]
        [Integer("审核步骤状态", ShowForDisplay = false, ShowForEdit = false)]
        public int AuditProcessStepStatus { get; set; }
        /// <summary>
        /// 是否退回重审
        /// </summary>
        [GridColumn(Hidden = true)]
        [Boolean("是否退回重审", ShowForDisplay = false, ShowForEdit = false)]
        public bool IsNotApprove { get; set; }
    }
}
