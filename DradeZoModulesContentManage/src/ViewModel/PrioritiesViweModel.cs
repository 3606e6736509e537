using DradeZo.Modules.ContentManage.Models;
using System;

namespace DradeZo.Modules.ContentManage.ViewModel
{
    /// <summary>
    /// 优先级Vm
    /// </summary>
    public class PrioritiesViweModel
    {
        /// <summary>
        /// Id信息
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public Status Status { get; set; }

        /// <summary>
        /// 发布时间
        /// </summary>
        public DateTime PublishTime { get; set; }

        /// <summary>
        /// 优先级
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// 归档状态
        /// </summary>
        public bool Archived { get; set; }

        /// <summary>
        /// 排序操作类型 向上/向下
        /// </summary>
        public string SortingOperation { get; set; }

        /// <summary>
        /// 稿件封面图
        /// </summary>
        public string FeaturedImage { get; set; }

        /// <summary>
        /// 定时发布时间
        /// </summary>
        public DateTime? TimedPublishTime { get; set; }

        /// <summary>
        /// 审批状态
        /// </summary>
        public int AuditProcessStepStatus { get; set; }

        /// <summary>
        /// 可否修改(true：不可修改 false：可修改)
        /// </summary>
        public bool IsNotApprove { get; set; }

        /// <summary>
        /// 审批流
        /// </summary>
        public int? AuditProcessId { get; set; }
    }
}
