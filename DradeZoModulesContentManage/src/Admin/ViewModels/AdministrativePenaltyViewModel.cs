/*
 * Shapes one administrative penalty record for the admin content grid. The 基础信息集 region holds the
 * case fields shown as columns. Title is set up as the linked, visited-styled, non-sortable column
 * at Order 2, and Status is a filterable enum edited as a checkbox list, with ShowForEdit = false.
 * After the regions, a long run of columns marked Hidden carries node, push, audit, inputter and
 * actual-content data. ContentId is tagged as the Id and is searchable, and both ContentId and
 * MetadataDate carry ExcludeHistory.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// NodeId's ComplexModelInclude is one comma-separated string of property names, so the
    /// compiler does not check it and renaming a property will not update it. ActualContentId and
    /// IsEditableActualContent are nullable, so "no value" stays distinct from 0 or false. Node and
    /// ActualContent are object-typed columns, unlike the scalar ones around them. The MetadataDate
    /// tooltip tells editors that the value is when the catalogue metadata was generated or
    /// updated, and that it is for internal use and not shown to the public.
    /// </summary>
    public class AdministrativePenaltyViewModel
    {
        /// <summary>
        /// 内容Id
        /// </summary>
        [ExcludeHistory]
        [GridSearch]
        [Id]
        public int ContentId { get; set; }

        #region 基础信息集
        /// <summary>
        /// 标题
        /// </summary>
        [GridColumn("标题", Width = 300, Align = Align.Left, Link = "Details", CustomFormatter = "titleTagFormatter", Visited = true, Order = 2, Sortable = false)]
        public string Title { get; set; }

        /// <summary>
        /// 案件名称
        /// </summary>
        [GridColumn("案件名称")]
        public string Name { get; set; }

        /// <summary>
        /// 违法企业名称或违法自然人姓名
        /// </summary>
        [GridColumn("违法企业名称或违法自然人姓名")]
        public string NaturalPeople { get; set; }

        /// <summary>
        /// 法定代表人姓名
        /// </summary>
        [GridColumn("法定代表人姓名")]
        public string Corp { get; set; }

        /// <summary>
        /// 行政处罚的种类和依据
        /// </summary>
        [GridColumn("行政处罚的种类和依据")]
        public string According { get; set; }

        /// <summary>
        /// 作出处罚的机关名称和日期
        /// </summary>
        [GridColumn("作出处罚的机关名称和日期")]
        public string ProcessDepDate { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        [GridColumn("状态", Width = 100, CustomFormatter = "statusIconFormatter")]
        [GridFilter]
        [Enum("状态", DradeZo.Foundation.Annotations.SelectUIType.CheckboxList, ShowForEdit = false)]
        public Status Status { get; set; }
        #endregion

        #region 制作方信息集
        /// <summary>
        /// 著录日期
        /// </summary>
        [GridColumn]
        [ExcludeHistory]
        [ToolTip("指政府公开信息的元数据在目录系统中生成或更新的时间。用于元数据内部管理，不需要向公众公开。")]
        [DisplayName("著录日期")]
        public DateTime MetadataDate { get; set; }
        #endregion

        /// <summary>
        /// 节点Id
        /// </summary>
        [GridColumn("节点Id", Hidden = true, ComplexModelInclude = "NodeName,NodeId,Archived,NodeStatus,AuditProcessId,EnabledComment,ContentChangeless,AllowPush")]
        public int NodeId { get; set; }

        /// <summary>
        /// 节点
        /// </summary>
        [GridColumn("节点", Hidden = true)]
        public Node Node { get; set; }

        /// <summary>
        /// 实内容Id
        /// </summary>
        [GridColumn("实内容Id", Hidden = true)]
        public int? ActualContentId { get; set; }

        /// <summary>
        /// 是否归档
        /// </summary>
        [GridColumn("是否归档", Hidden = true)]
        public bool Archived { get; set; }

        /// <summary>
        /// 外链url
        /// </summary>
        [GridColumn("外链url", Hidden = true)]
        public string LinkUrl { get; set; }

        /// <summary>
        /// 定时发布时间
        /// </summary>
        [GridColumn("定时发布时间", Hidden = true)]
        public DateTime? TimedPublishTime { get; set; }

        /// <summary>
        /// 是否退回重审
        /// </summary>
        [GridColumn("是否退回重审", Hidden = true)]
        public bool IsNotApprove { get; set; }

        /// <summary>
        /// 审核步骤
        /// </summary>
        [GridColumn("审核步骤", Hidden = true)]
        public int AuditProcessStepStatus { get; set; }
        /// <summary>
        /// 报送来源
        /// </summary>
        [GridColumn("报送来源", Hidden = true)]
        public string PushSource { get; set; }
        /// <summary>
        /// 源文章Id
        /// </summary>
        [GridColumn("源文章Id", Hidden = true)]
        public int SourceId { get; set; }
        /// <summary>
        /// 推送时间
        /// </summary>
        [GridColumn("推送时间", Hidden = true)]
        public DateTime PushTime { get; set; }
        /// <summary>
        /// 实文章内容
        /// </summary>
        [GridColumn("实文章内容", Hidden = true)]
        public IContent ActualContent { get; set; }
        /// <summary>
        /// 是否报送微博
        /// </summary>
        [GridColumn("是否报送微博", Hidden = true)]
        public bool PushToWeibo { get; set; }
        /// <summary>
        /// 录入者
        /// </summary>
        [GridColumn("录入者", Hidden = true)]
        public string Inputter { get; set; }
        /// <summary>
        /// 用户昵称
        /// </summary>
        [GridColumn("用户昵称", Hidden = true)]
        public string UserNickName { get; set; }
        /// <summary>
        /// 实内容是否有编辑权限
        /// </summary>
        [GridColumn("实内容是否有编辑权限", Hidden = true)]
        public bool? IsEditableActualContent { get; set; }
    }
}
