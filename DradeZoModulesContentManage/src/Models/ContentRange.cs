using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 内容管理：操作范围
    /// </summary>
    public enum ContentRange
    {
        /// <summary>
        /// 所有内容
        /// </summary>
        [Display(Name = "所有内容")]
        AllInfo = 0,

        /// <summary>
        /// 同部门创建的内容
        /// </summary>
        [Display(Name = "同部门创建的内容")]
        DepartmentInfo = 1,

        /// <summary>
        /// 仅自己创建的内容
        /// </summary>
        [Display(Name = "仅自己创建的内容")]
        OwnInformation = 2
    }
}
