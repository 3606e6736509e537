using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 路由类型
    /// </summary>
    public enum RouteSourceType
    {
        /// <summary>
        /// 站点首页
        /// </summary>
        HomeRoute,

        /// <summary>
        /// 节点页
        /// </summary>
        NodeRoute,
       
        /// <summary>
        /// 详情页
        /// </summary>
        ContentRoute
    }
}
