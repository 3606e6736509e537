using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 站群通知的类型
    /// </summary>
    public enum NoticeType
    {
        /// <summary>
        /// 内容所属类别（节点）调整
        /// </summary>
        [Display(Name = "类别调整")]
        AdjustNodeNotice
    }
}
