namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 在树中添加节点的位置
    /// </summary>
    public enum AddNodeType
    {
        /// <summary>
        /// 作为最后一个子节点
        /// </summary>
        AddChild = 0,

        /// <summary>
        /// 作为其后的兄弟节点
        /// </summary>
        AddSiblingNode = 1,

        /// <summary>
        /// 作为其前的兄弟节点
        /// </summary>
        AddPreviousSiblingNode = 2
    }
}
