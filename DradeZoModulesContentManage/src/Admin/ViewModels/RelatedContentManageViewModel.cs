using System;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 相关内容关系管理模型
    /// </summary>
    public class RelatedContentManageViewModel
    {
        /// <summary>
        /// 内容Id
        /// </summary>
        [Id]
        public int ContentId { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        [Text("标题", 300, ConvertFullwidth = true, Watermark = "标题", ShowForEdit = false)]
        [GridColumn(CustomFormatter = "tagformatter", Visited = true, Width = 300, Order = 2, Align = Align.Left)]
        [GridSearch]
        public string Title { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        [GridColumn("状态", CustomFormatter = "statusIconFormatter", Width = 100, Fixed = true, Order = 7)]
        public Status Status { get; set; }

        /// <summary>
        /// 发布时间
        /// </summary>
        [DateTime]
        [GridColumn("发布时间", Width = 150, Fixed = true, Order = 8)]
        public DateTime PublishTime { get; set; }


        /// <summary>
        /// 定时发布时间
        /// </summary>
        [DateTime("定时发布时间", ShowForEdit = false)]
        [GridColumn(Hidden = true)]
        public DateTime? TimedPublishTime { get; set; }

        /// <summary>
        /// 归档状态
        /// </summary>
        [Boolean("归档状态", ShowForEdit = false, TrueText = "已归档", FalseText = "未归档")]
        [GridColumn(Hidden = true)]
        public bool Archived { get; set; }

        /// <summary>
        /// 是否推送到微博
        /// </summary>
        [Boolean("是否推送到微博", ShowForEdit = false)]
        [GridColumn(Hidden = true)]
        public bool PushToWeibo { get; set; }

        /// <summary>
        /// 所属节点 关联查询忽略
        /// </summary>
        [GridColumn("所属节点", Hidden = true)]
        [ExcludeHistory]
        public virtual Node Node { get; set; }

        /// <summary>
        /// 所属节点Id
        /// </summary>
        [SuperordinateId(ShowForEdit = true, Modifiable = true), TreeSelect("所属节点", TemplateHint = "MultipleNodeSelect")]
        [DynamicMetadata]
        public int? NodeId { get; set; }


        /// <summary>
        /// 内容在审核过程中所处步骤状态
        /// </summary>
        [GridColumn(Hidden = true)]
        [Integer("审核步骤状态", ShowForDisplay = false, ShowForEdit = false)]
        public int AuditProcessStepStatus { get; set; }

        /// <summary>
        /// 是否退回重审
        /// </summary>
        [GridColumn(Hidden = true)]
        [Boolean("是否退回重审", ShowForEdit = false, ShowForDisplay = false)]
        public bool IsNotApprove { get; set; }
    }
}
