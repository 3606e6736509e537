using Microsoft.AspNetCore.Routing;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 按模板匹配的前台路由
    /// </summary>
    public class PowerRoute : PowerRouteBase
    {
        public PowerRoute(IRouter target, string routeName, string routeTemplate, object defaults, object constraints, object dataTokens,
            IInlineConstraintResolver inlineConstraintResolver, bool isDomainResolve = true, bool isLowerCaseResolve = true)
            : base(target, routeName, routeTemplate, defaults, dataTokens, constraints, inlineConstraintResolver, isDomainResolve, isLowerCaseResolve)
        {
        }
    }
}
