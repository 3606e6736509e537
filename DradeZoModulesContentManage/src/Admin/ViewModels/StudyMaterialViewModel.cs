/*
 * Describes an article included in study materials, for the admin grid and forms. Most fields are
 * hidden or shown read-only: the title can only be displayed, and the status, archive and audit
 * fields cannot be edited. The study time in minutes is the main field that can be edited.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.StandardData;
using DradeZo.Modules.ContentManage.Models;
using Toolbelt.ComponentModel.DataAnnotations.Schema.V5;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
	/// <summary>
    /// 在学习资料中包含的文章 视图模型
    /// </summary>
    public class StudyMaterialViewModel : IStudyMaterial
    {
		/// <summary>
		/// The identity key, shown as the content id column.
		/// </summary>
		[GridColumn("内容Id"), Id]
        public int ContentId { get; set; }

        [Integer("节点Id",Hidden = true)]
        public int? NodeId { get; set; }

		/// <summary>
		/// A read-only title that links to Details. A custom formatter draws it and it cannot be
		/// sorted, but it can be searched with Like.
		/// </summary>
		[GridColumn(Width = 10, Align = Align.Left, Link = "Details", CustomFormatter = "studyMaterialTitleFormatter", Visited = true, Order = 2, Sortable = false), Text("标题", ReadOnly = true), GridSearch(Label = "标题", Operators = ConditionalOperator.Like)]
        public string Title { get; set; }

        /// <summary>
        ///审核状态
        /// </summary>
        [GridColumn("状态", Width = 100, CustomFormatter = "statusIconFormatter", Fixed = true, Order = 7), DynamicMetadata, IndexColumn, Enum("审核状态", SelectUIType.DynamicEnumRadioGroup, ShowForEdit = false), DefaultValue(0)]
        public Status Status { get; set; }

        /// <summary>
        /// 归档状态
        /// </summary>
        [GridColumn(Hidden = true), Boolean("归档状态", TrueText = "已归档", FalseText = "未归档", ShowForEdit = false)]
        public bool Archived { get; set; }

        /// <summary>
        /// 该文档是否已退回重审
        /// </summary>
        [GridColumn(Hidden = true), Boolean("是否退回重审", ShowForDisplay = false, ShowForEdit = false)]
        public bool IsNotApprove { get; set; }

        /// <summary>
        /// 审核状态步骤
        /// </summary>
        [GridColumn(Hidden = true), Integer("审核步骤状态", ShowForDisplay = false, ShowForEdit = false)]
        public int AuditProcessStepStatus { get; set; }

        /// <summary>
        /// Hidden, and kept out of history.
        /// </summary>
        [GridColumn(Hidden=true),ExcludeHistory,Boolean("推送到",Hidden =true)]
        public bool PushToWeibo { get; set; }

        /// <summary>
        /// A hidden id of the audit process. It may be null.
        /// </summary>
        [Integer("审核",Hidden =true)]
        public int? AuditProcessId { get; set; }


        /// <summary>
        /// A hidden scheduled publish time. Null means no time is set.
        /// </summary>
        [DateTime("定时发布时间",Hidden =true)]
        public DateTime? TimedPublishTime { get; set; }

        /// <summary>
        /// A fixed, right-aligned column drawn by the ShowWordQuantity formatter. It may be null.
        /// </summary>
        [GridColumn("字数", CustomFormatter = "ShowWordQuantity", Fixed = true, Width = 70, Order = 10, Align = Align.Right), IndexColumn, Integer("字数", ShowForDisplay = false, ShowForEdit = false)]
        public int? WordQuantity { get; set; }

        /// <summary>
        /// The least study time needed to finish, in minutes. It may be null.
        /// </summary>
        [GridColumn("完成标准(分钟)"), ToolTip("达到完成学习标准的最少学习时间,单位为分钟。"), Integer("完成标准", Unit = "分钟", ShowForEdit = true)]
        public int? StudyMaterialTime { get; set; }

        /// <summary>
        /// Present in the grid data but hidden, and never shown in the forms.
        /// </summary>
        [GridColumn("前台地址", Hidden = true)]
        [Text("前台地址", ShowForDisplay = false, ShowForEdit = false)]
        public string FrontUrl { get; set; }

        /// <summary>
        /// A hidden id of the content model.
        /// </summary>
        [Integer("内容模型Id", Hidden = true)]
        public int? MoldId { get; set; }

        /// <summary>
        /// Never shown in display or edit forms.
        /// </summary>
        [Boolean(ShowForDisplay = false, ShowForEdit = false)]
        public bool IsStudyMaterial { get; set; }
    }
}
