using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 内容列表状态栏的页签；除“全部”和“定时发布”外，值与 <see cref="Status"/> 相同
    /// </summary>
    public enum StatusBarType
    {
        [Display(Name = "全部")]
        All = -100,

        [Display(Name = "待审核")]
        PendingAudit = 1,

        [Display(Name = "审核中")]
        Audit = 2,

        [Display(Name = "待发布")]
        ApproveWait = 98,

        [Display(Name = "已发布")]
        Approve = 99,

        [Display(Name = "定时发布")]
        TimedPublish = 100
    }
}
