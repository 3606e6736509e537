using System;
using System.Linq;
using DradeZo.Foundation.Abstractions;

namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// 前台路由的保留字
    /// </summary>
    public class RouteHelper : IInjectedService
    {
        /// <summary>
        /// 前台路由占用的首段路径，节点标识符不能用它们
        /// </summary>
        public static readonly string[] Keywords = { "admin", "api", "content", "uploadfiles", "token", "contentmanage", "home", "ajax", "node", "special" };

        /// <summary>
        /// 标识符与之相同的路由保留字（不区分大小写）；不是保留字时为 null
        /// </summary>
        public string CheckKeywordOfIdentifier(string identifier)
        {
            return string.IsNullOrEmpty(identifier) ? null : Keywords.FirstOrDefault(k => string.Equals(k, identifier, StringComparison.OrdinalIgnoreCase));
        }
    }
}
