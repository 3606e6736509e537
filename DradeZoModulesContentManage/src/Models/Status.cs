using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 内容状态：负数为不在流程中的内容，0 起为流程中的状态，99 为已发布
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// 所有（仅用于筛选，不存入内容）
        /// </summary>
        [Display(Name = "所有")]
        All = -99,

        /// <summary>
        /// 已删除（回收站）
        /// </summary>
        [Display(Name = "已删除")]
        Deleted = -3,

        /// <summary>
        /// 归档
        /// </summary>
        [Display(Name = "归档")]
        Filing = -2,

        /// <summary>
        /// 退稿
        /// </summary>
        [Display(Name = "退稿")]
        NotApprove = -1,

        /// <summary>
        /// 草稿
        /// </summary>
        [Display(Name = "草稿")]
        Draft = 0,

        /// <summary>
        /// 待审核
        /// </summary>
        [Display(Name = "待审核")]
        PendingAudit = 1,

        /// <summary>
        /// 审核中
        /// </summary>
        [Display(Name = "审核中")]
        Audit = 2,

        /// <summary>
        /// 待发布（审核通过，等待定时发布）
        /// </summary>
        [Display(Name = "待发布")]
        ApproveWait = 98,

        /// <summary>
        /// 已发布
        /// </summary>
        [Display(Name = "已发布")]
        Approve = 99
    }
}
