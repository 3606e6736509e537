/*
 * Form model for adding many 组配分类 at once under an optional parent chosen from a tree.
 */
using DradeZo.Foundation.Annotations;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 批量添加组配分类的视图模型
    /// </summary>
    public class BatchCreateGroupViewModel
    {
        /// <summary>
        /// 父节点，作为跳板，实现选择节点方便用户操作
        /// </summary>
        [DynamicMetadata]
        [TreeSelect("所属组配分类")]
        public int? ParentId { get; set; }

        /// <summary>
        /// This field is required. Per the tooltip, each line holds one name, and each level below
        /// the first adds one leading '-'.
        /// </summary>
        [Required]
        [MultilineText("组配分类名称", Width = 600, Height = 400, MaxLength = 8000)]
        [ToolTip("批量添加组配分类，每行一个组配分类，二级组配分类前面一个'-'，三级组配分类前面两个'-'")]
        public string NodeNames { get; set; }
    }
}
