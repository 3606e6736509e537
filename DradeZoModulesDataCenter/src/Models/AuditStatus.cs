using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.DataCenter.Models
{
    /// <summary>
    /// 共享数据的审核状态
    /// </summary>
    public enum AuditStatus
    {
        /// <summary>
        /// 未审核
        /// </summary>
        [Display(Name = "未审核")]
        Unaudited = 0,

        /// <summary>
        /// 已审核
        /// </summary>
        [Display(Name = "已审核")]
        Audited = 1
    }
}
