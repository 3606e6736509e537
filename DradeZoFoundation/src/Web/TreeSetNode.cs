namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 树形下拉框的选项：由嵌套集合树生成，带层级
    /// </summary>
    public class TreeSetNode : TreeParentNode
    {
        /// <summary>
        /// 层级
        /// </summary>
        public int Depth { get; set; }
    }
}
