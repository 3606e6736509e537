namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 单页节点的页面：单页节点的内容就是节点本身
    /// </summary>
    public class NodePage
    {
        public NodePage(Node node)
        {
            Node = node;
        }

        /// <summary>
        /// 单页节点
        /// </summary>
        public Node Node { get; }
    }
}
