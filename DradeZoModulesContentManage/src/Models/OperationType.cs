using System.ComponentModel.DataAnnotations;


namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// Import is 0, so an unset operation reads as Import, not as no operation.
    /// </summary>
    public enum OperationType
    {
        /// <summary>
        /// 导入
        /// </summary>
        [Display(Name = "导入")]
        Import=0,

        /// <summary>
        /// 更新
        /// </summary>
        [Display(Name = "更新")]
        Update=1,

        /// <summary>
        /// 删除
        /// </summary>
        [Display(Name = "删除")]
        Delete=2
    }
}
