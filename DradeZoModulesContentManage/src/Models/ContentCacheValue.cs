using DradeZo.Foundation.Utilities;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 内容列表中的一项：单页节点的页面作为一项内容（Id 为节点Id，标题为节点名称，地址为节点的访问地址）
    /// </summary>
    public class ContentCacheValue
    {
        public ContentCacheValue(NodePage page)
        {
            ContentId = page.Node.NodeId;
            Title = page.Node.NodeName;
            Url = PathHelper.GetContentUrlAsync("~/" + page.Node.NodeRouteUrl);
        }

        public int ContentId { get; }

        public string Title { get; }

        public string Url { get; }
    }
}
