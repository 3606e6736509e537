using DradeZo.Foundation.RequestFiltering;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 有访问权限限制（非开放）的节点，供请求过滤使用
    /// </summary>
    public class NodePermissionCache : RequestFilteringCacheModel
    {
        public int NodeId { get; set; }

        public int Depth { get; set; }
    }
}
