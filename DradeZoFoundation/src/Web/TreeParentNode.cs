using Microsoft.AspNetCore.Mvc.Rendering;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 树形选择控件的一个节点，也是下拉框的一个选项（值为节点Id，文字为名称）
    /// </summary>
    public class TreeParentNode : SelectListItem
    {
        /// <summary>
        /// 节点Id
        /// </summary>
        public int TreeParentNodeId
        {
            get => int.TryParse(Value, out var id) ? id : 0;
            set => Value = value.ToString();
        }

        /// <summary>
        /// 父节点Id，根节点为 0 或 null
        /// </summary>
        public int? ParentId { get; set; }

        /// <summary>
        /// 显示名称
        /// </summary>
        public string Name
        {
            get => Text;
            set => Text = value;
        }

        /// <summary>
        /// 是否叶子节点
        /// </summary>
        public bool IsLeaf { get; set; }

        /// <summary>
        /// 是否可用
        /// </summary>
        public bool Enable { get; set; } = true;

        /// <summary>
        /// 是否禁止点击
        /// </summary>
        public bool DisabledClick { get; set; }

        /// <summary>
        /// 是否显示
        /// </summary>
        public bool Visible { get; set; } = true;

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool Checked { get; set; }

        /// <summary>
        /// 图标样式
        /// </summary>
        public string IconSkin { get; set; }
    }
}
