namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 以标识符选择的树节点
    /// </summary>
    public class TreeIdentifierNode : TreeParentNode
    {
        /// <summary>
        /// 标识符
        /// </summary>
        public string Identifier { get; set; }
    }
}
