using DradeZo.Foundation.Annotations;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Models;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 批量添加节点的视图模型
    /// </summary>
    public class BatchCreateNodeViewModel
    {
        /// <summary>
        /// 节点模型Id
        /// </summary>
        [DynamicMetadata]
        [IntegerSelect("节点模型")]
        public int MoldId { get; set; }

        /// <summary>
        /// 节点模型
        /// </summary>
        public virtual ContentMold Mold { get; set; }

        /// <summary>
        /// 父节点，作为跳板，实现选择节点方便用户操作
        /// </summary>
        [DynamicMetadata]
        [TreeSelect("所属节点", TemplateHint = "NodeSelect")]
        public int? ParentId { get; set; }

        /// <summary>
        /// 部门Id
        /// </summary>
        [TreeSelect("发文部门", TemplateHint = "MultipleDepartmentSelect")]
        public int? DepartmentId { get; set; }

        /// <summary>
        /// 部门
        /// </summary>
        [SimpleText("部门")]
        public virtual GlobalDepartment Department { get; set; }

        /// <summary>
        /// 节点名称
        /// </summary>
        [Required]
        [MultilineText("节点名称", Width = 600, Height = 400, MaxLength = 8000)]
        [ToolTip("批量添加节点，每行一个节点，二级节点前面一个'-'，三级节点前面两个'-'")]
        public string NodeNames { get; set; }

        /// <summary>
        /// 列表页模板文件
        /// </summary>
        [ToolTip("1.模板选择后，使用选择的模板。<br/>2.模板未选择（为空），没有选择所属节点，使用所属模型中的默认模板。<br/>3.模板未选择（为空），有选择所属节点，并且所属模型和所属节点得模型相同，使用所属节点的模板。<br/>4.模板未选择（为空），有选择所属节点，但所属节点模型和所属模型不相同，用所属模型中的默认模板。")]
        [DynamicMetadata]
        [ViewPath("列表页模板", ViewPathType = DradeZo.Foundation.Annotations.ViewPathType.ListView)]
        public string ListViewPath { get; set; }

        /// <summary>
        /// 内容页模板文件
        /// </summary>
        [ToolTip("1.模板选择后，使用选择的模板。<br/>2.模板未选择（为空），没有选择所属节点，使用所属模型中的默认模板。<br/>3.模板未选择（为空），有选择所属节点，并且所属模型和所属节点得模型相同，使用所属节点的模板。<br/>4.模板未选择（为空），有选择所属节点，但所属节点模型和所属模型不相同，用所属模型中的默认模板。")]
        [DynamicMetadata]
        [ViewPath("内容页模板", ViewPathType = DradeZo.Foundation.Annotations.ViewPathType.ContentView)]
        public string ContentViewPath { get; set; }
    }
}
