/*
 * Form model for creating several 发文部门 in one step, all sharing one 部门类别.
 */
using DradeZo.Foundation.Annotations;
using System.ComponentModel.DataAnnotations;
namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// DepartmentNames is required, and its tooltip says that names are separated by ASCII commas.
    /// </summary>
    public class BatchCreateViewModel
    {
        /// <summary>
        /// 部门名称
        /// </summary>
        [ToolTip("多个发文部门用英文逗号隔开。")]
        [Tags("发文部门名称")]
        [Required]
        public string DepartmentNames { get; set; }

        /// <summary>
        /// 部门类别
        /// </summary>
        [ComboBox("发文部门类别")]
        public string DepartmentType { get; set; }
    }
}
