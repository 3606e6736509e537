namespace DradeZo.Framework.Controls
{
    /// <summary>
    /// XLoadTree 的一个节点。XmlSrc 不为空时，展开节点才从该地址取子节点（一个 XTreeCollection 的 XML）。
    /// </summary>
    public class XTreeItem
    {
        /// <summary>显示的文字</summary>
        public string Text { get; set; }

        /// <summary>鼠标悬停时的提示</summary>
        public string Title { get; set; }

        /// <summary>点击节点时打开的地址</summary>
        public string Action { get; set; }

        /// <summary>打开地址的框架名</summary>
        public string Target { get; set; }

        /// <summary>子节点 XML 的地址</summary>
        public string XmlSrc { get; set; }

        /// <summary>节点 ID，右键菜单 rightMenu 的第一个参数</summary>
        public string NodeId { get; set; }

        /// <summary>右键菜单用的模型 ID 串</summary>
        public string ArrModelId { get; set; }

        /// <summary>右键菜单用的模型名称串</summary>
        public string ArrModelName { get; set; }

        /// <summary>右键菜单用的权限串</summary>
        public string ArrPurview { get; set; }

        /// <summary>图标名称，如 Container</summary>
        public string Icon { get; set; }

        /// <summary>"1" 时一显示就展开</summary>
        public string Expand { get; set; }

        /// <summary>"0" 时文字不是链接，其他值时点击打开 Action</summary>
        public string AnchorType { get; set; }
    }
}
