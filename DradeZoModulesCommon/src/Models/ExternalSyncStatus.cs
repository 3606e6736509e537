using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 与外部系统的同步状态
    /// </summary>
    public enum ExternalSyncStatus
    {
        /// <summary>
        /// 已同步
        /// </summary>
        [Display(Name = "正常")]
        Normal = 0,

        /// <summary>
        /// 未同步
        /// </summary>
        [Display(Name = "未同步")]
        NotSync = 1
    }
}
