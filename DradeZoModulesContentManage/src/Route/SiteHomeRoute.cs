using Microsoft.AspNetCore.Routing;
using DradeZo.Foundation.Mvc;

namespace DradeZo.Modules.ContentManage.Route
{
    /// <summary>
    /// 一个用来做站点URL路由解析的类
    /// </summary>
    public class SiteHomeRoute : PowerRouteBase
    {
        /// <summary>
        /// 初始化一个<see cref="SiteHomeRoute" />类型的新实例
        /// </summary>
        public SiteHomeRoute(IRouter target, string routeName, string routeTemplate, object defaults, object dataTokens, IInlineConstraintResolver inlineConstraintResolver, bool isDomainResolve = true, bool isLowerCaseResolve = true)
            : base(target, routeName, routeTemplate, defaults, dataTokens, null, inlineConstraintResolver, isDomainResolve, isLowerCaseResolve)
        {
        }
    }
}
