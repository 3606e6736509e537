using System.ComponentModel.DataAnnotations;


namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// All (-99) is only a filter choice and never an item's state. Negative values mean withdrawn
    /// or returned, 0 means pending, and 1 means adopted.
    /// </summary>
    public enum PushStatus
    {
        /// <summary>
        /// 全部
        /// </summary>
        [Display(Name = "全部")]
        All = -99,

        /// <summary>
        /// 被撤回
        /// </summary>
        [Display(Name = "被撤回")]
        Draft = -2,

        /// <summary>
        /// 被退回
        /// </summary>
        [Display(Name = "被退回")]
        NotApprove = -1,

        /// <summary>
        /// 待采用
        /// </summary>
        [Display(Name = "待采用")]
        PendingAudit = 0,

        /// <summary>
        /// 已采用
        /// </summary>
        [Display(Name = "已采用")]
        Approve = 1,

    }
}
