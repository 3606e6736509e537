using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 报（推）送稿件在对方的处理状态，作报送稿件列表的筛选值；取值与 <see cref="Status"/> 的各值不重
    /// </summary>
    public enum SourceNodeStatus
    {
        /// <summary>
        /// 等待对方处理（待审核、审核中）
        /// </summary>
        [Display(Name = "等待处理")]
        SourceWait = 100,

        /// <summary>
        /// 被对方拒绝（退稿）
        /// </summary>
        [Display(Name = "被拒绝")]
        SourceRefused = 101
    }
}
