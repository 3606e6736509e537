namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 由嵌套集合树生成的树节点（带层级）
    /// </summary>
    public class TreeSetNode : TreeParentNode
    {
        /// <summary>
        /// 层级
        /// </summary>
        public int Depth { get; set; }
    }
}
