using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 模块的区域（.NET Framework 版）。RegisterArea 注册后台路由 Admin/{模块}/{controller}/{action}/{id}
    /// （控制器在 {模块命名空间}.Admin.Controllers）；宿主另调 RegisterFrontArea 注册前台路由 {模块}/{controller}/{action}/{id}
    /// （控制器在 {模块命名空间}.Controllers）。
    /// </summary>
    public abstract class BaseAreaRegistration : AreaRegistration
    {
        /// <summary>
        /// 模块的命名空间
        /// </summary>
        protected virtual string ModuleNamespace => GetType().Namespace;

        /// <summary>
        /// 前台路由的数据：区域与前台控制器的命名空间
        /// </summary>
        protected RouteValueDictionary AreaFrontRouteDataTokens => new RouteValueDictionary
        {
            { "area", AreaName },
            { "Namespaces", new[] { ModuleNamespace + ".Controllers" } },
            { "UseNamespaceFallback", false }
        };

        public override void RegisterArea(AreaRegistrationContext context)
        {
            context.MapRoute(
                AreaName + "_Admin",
                "Admin/" + AreaName + "/{controller}/{action}/{id}",
                new { action = "Manage", id = UrlParameter.Optional },
                new { controller = new ControllerConstraint(GetType().Assembly, ModuleNamespace + ".Admin.Controllers") },
                new[] { ModuleNamespace + ".Admin.Controllers" });
        }

        /// <summary>
        /// 注册前台路由；areaName 为地址的前缀，空时为模块名
        /// </summary>
        public virtual void RegisterFrontArea(AreaRegistrationContext context, string areaName = "")
        {
            context.Routes.Add(AreaName + "_Front", new PowerRoute(
                url: (string.IsNullOrEmpty(areaName) ? AreaName : areaName) + "/{controller}/{action}/{id}",
                defaults: new { area = AreaName, action = "Index", id = UrlParameter.Optional },
                dataTokens: AreaFrontRouteDataTokens)
            {
                Constraints = new RouteValueDictionary { { "controller", new ControllerConstraint(GetType().Assembly, ModuleNamespace + ".Controllers") } }
            });
        }
    }

    /// <summary>
    /// 路由只用于给定命名空间中的控制器（后台与前台的控制器由此分开，生成地址时也一样）
    /// </summary>
    public class ControllerConstraint : IRouteConstraint
    {
        private readonly HashSet<string> controllers;

        public ControllerConstraint(Assembly assembly, string controllerNamespace)
        {
            controllers = new HashSet<string>(
                assembly.GetTypes()
                    .Where(t => t.Namespace == controllerNamespace && typeof(IController).IsAssignableFrom(t) && !t.IsAbstract && t.Name.EndsWith("Controller"))
                    .Select(t => t.Name.Substring(0, t.Name.Length - "Controller".Length)),
                StringComparer.OrdinalIgnoreCase);
        }

        public bool Match(HttpContextBase httpContext, Route route, string parameterName, RouteValueDictionary values, RouteDirection routeDirection)
        {
            return values.TryGetValue(parameterName, out object controller) && controller != null && controllers.Contains(controller.ToString());
        }
    }

    /// <summary>
    /// 模块的路由（MVC 的处理程序）
    /// </summary>
    public class PowerRoute : Route
    {
        public PowerRoute(string url, object defaults, RouteValueDictionary dataTokens)
            : base(url, new RouteValueDictionary(defaults), new RouteValueDictionary(), dataTokens, new MvcRouteHandler())
        {
        }
    }
}
