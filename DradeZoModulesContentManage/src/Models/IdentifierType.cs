using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 文件号类型
    /// </summary>
    public enum IdentifierType
    {
        /// <summary>
        /// 系统生成
        /// </summary>
        [Display(Name = "系统生成")] SystemGeneration = 0,

        /// <summary>
        /// 自定义
        /// </summary>
        [Display(Name = "自定义")] Custom = 1
    }
}
