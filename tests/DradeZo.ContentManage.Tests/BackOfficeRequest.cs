/*
 * Builds back-office requests for tests without a server round trip. Request opens a scope of the
 * host's container and fills a DefaultHttpContext for it: a cookie-authenticated principal with
 * the user's name, plus the administrator role unless administrator is false, and a form-encoded
 * POST with the given form and query. It puts that context into the host's IHttpContextAccessor
 * and runs SiteContextMiddleware on it once, with a next step that does nothing. Controller then
 * gives a controller from that scope the accessor's current HttpContext, so it must be called
 * after Request and before any later Request replaces that context. The caller owns and disposes
 * the returned scope.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Security.Claims;
using DradeZo.Foundation.Principal;
using DradeZo.Host;
using DradeZo.Modules.Common.Data;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Primitives;

namespace DradeZo.ContentManage.Tests
{
    /// <summary>
    /// Requests behind the licence: a request scope of the host's container whose HttpContext carries the signed-in
    /// identity, with the SiteContext the host's middleware fills from it; controllers taken from the container as MVC
    /// takes them (ControllersAsServices) with the action's route.
    /// </summary>
    public static class BackOfficeRequest
    {
        public static IServiceScope Request(this ContentManageHost host, string userName = "admin", bool administrator = true, Dictionary<string, StringValues> form = null, string query = null)
        {
            var scope = host.Services.CreateScope();
            var claims = new List<Claim> { new Claim(ClaimTypes.Name, userName) };
            if (administrator)
            {
                claims.Add(new Claim(ClaimTypes.Role, HostProviders.AdministratorRole));
            }
            var context = new DefaultHttpContext { RequestServices = scope.ServiceProvider, User = new ClaimsPrincipal(new ClaimsIdentity(claims, "Cookies")) };
            context.Request.Method = "POST";
            context.Request.Host = new HostString("127.0.0.1");
            // QueryString takes null as no query; a non-empty query must start with '?', as the
            // tests pass it, or the constructor throws.
            context.Request.QueryString = new QueryString(query);
            context.Request.ContentType = "application/x-www-form-urlencoded";
            context.Request.Form = new FormCollection(form);
            host.Services.GetRequiredService<IHttpContextAccessor>().HttpContext = context;
            var provider = scope.ServiceProvider;
            new SiteContextMiddleware(_ => System.Threading.Tasks.Task.CompletedTask)
                .InvokeAsync(context, provider.GetRequiredService<CommonDbContext>(), provider.GetRequiredService<IManagerProvider>(), provider.GetRequiredService<IUserProvider>())
                .GetAwaiter().GetResult();
            return scope;
        }

        public static T Controller<T>(this IServiceScope scope, string action) where T : ControllerBase
        {
            var controller = scope.ServiceProvider.GetRequiredService<T>();
            // The name is the type name less its last ten characters, so ArticleController gives
            // Article; a type name that does not end in Controller gives a wrong name, or throws
            // when it is shorter than ten characters.
            var name = typeof(T).Name.Substring(0, typeof(T).Name.Length - "Controller".Length);
            var routeData = new RouteData();
            routeData.Values["area"] = "ContentManage";
            routeData.Values["controller"] = name;
            routeData.Values["action"] = action;
            var descriptor = new ControllerActionDescriptor { ControllerName = name, ActionName = action, ControllerTypeInfo = typeof(T).GetTypeInfo() };
            controller.ControllerContext = new ControllerContext(new ActionContext(scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext, routeData, descriptor));
            return controller;
        }
    }
}
