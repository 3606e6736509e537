using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using DradeZo.Foundation.Web;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 前台路由的基类：匹配模板后放入当前站点的 SiteId（isDomainResolve），路径按小写匹配（isLowerCaseResolve）
    /// </summary>
    public abstract class PowerRouteBase : Microsoft.AspNetCore.Routing.Route
    {
        /// <summary>
        /// 路径末尾的页码（如 "_2"），没有页码时匹配为空
        /// </summary>
        public static readonly string MatchPageIdRegex = "(_-?\\d+)?$";

        private readonly bool isDomainResolve;
        private readonly bool isLowerCaseResolve;

        protected PowerRouteBase(IRouter target, string routeName, string routeTemplate, object defaults, object dataTokens, object constraints,
            IInlineConstraintResolver inlineConstraintResolver, bool isDomainResolve = true, bool isLowerCaseResolve = true)
            : base(target, routeName, routeTemplate, new RouteValueDictionary(defaults), new RouteValueDictionary(constraints), new RouteValueDictionary(dataTokens), inlineConstraintResolver)
        {
            this.isDomainResolve = isDomainResolve;
            this.isLowerCaseResolve = isLowerCaseResolve;
        }

        /// <summary>
        /// 模板匹配后的路由数据（含当前站点的 SiteId）；返回 null 时本路由不处理该请求
        /// </summary>
        public virtual RouteData GetRouteData(RouteContext context)
        {
            if (isDomainResolve)
            {
                context.RouteData.Values["SiteId"] = SiteContext.Current.SiteId;
            }
            return context.RouteData;
        }

        /// <summary>
        /// 用于匹配的路径：isLowerCaseResolve 时为小写
        /// </summary>
        protected virtual string GetMatchPath(HttpContext httpContext, RouteData routeData, string path)
        {
            return isLowerCaseResolve ? path?.ToLowerInvariant() : path;
        }

        protected override Task OnRouteMatched(RouteContext context)
        {
            var routeData = GetRouteData(context);
            if (routeData == null)
            {
                return Task.CompletedTask;
            }
            context.RouteData = routeData;
            return base.OnRouteMatched(context);
        }
    }
}
