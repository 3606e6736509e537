using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Claims;
using System.Threading.Tasks;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Host;
using DradeZo.Modules.Common.Data;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Primitives;

namespace DradeZo.ContentManage.Tests
{
    /// <summary>
    /// A request of the host behind the licence check: a scope of the host's container, the signed-in administrator or
    /// member as the login sets it and SiteContext filled by the host's own middleware; controllers are taken from the
    /// container as MVC takes them.
    /// </summary>
    public sealed class BehindLicence : IDisposable
    {
        private readonly IServiceScope scope;
        private readonly IHttpContextAccessor accessor;
        private readonly HttpContext previous;

        private BehindLicence(IServiceProvider services, ClaimsPrincipal principal, string query)
        {
            scope = services.CreateScope();
            accessor = services.GetRequiredService<IHttpContextAccessor>();
            previous = accessor.HttpContext;
            Http = new DefaultHttpContext { RequestServices = scope.ServiceProvider, User = principal };
            Http.Request.Host = new HostString("127.0.0.1");
            Http.Request.QueryString = new QueryString(query);
            accessor.HttpContext = Http;
            new SiteContextMiddleware(_ => Task.CompletedTask)
                .InvokeAsync(Http, Get<CommonDbContext>(), Get<IManagerProvider>(), Get<IUserProvider>()).GetAwaiter().GetResult();
        }

        public HttpContext Http { get; }

        /// <summary>
        /// A request of the administrator named (the seed's admin is a super administrator)
        /// </summary>
        public static BehindLicence Admin(ContentManageHost host, string name = "admin", string query = "")
        {
            var superAdmin = (bool)host.Scalar("SELECT \"IsSuperAdmin\" FROM \"PE_Common_Administrator\" WHERE \"AdministratorName\" = @name", ("name", name));
            var claims = new List<Claim> { new Claim(ClaimTypes.Name, name), new Claim(ClaimTypes.Role, HostProviders.AdministratorRole) };
            if (superAdmin)
            {
                claims.Add(new Claim(ClaimTypes.Role, AdminAuthorizeAttribute.SuperAdminRole));
            }
            return new BehindLicence(host.Services, new ClaimsPrincipal(new ClaimsIdentity(claims, "test")), query);
        }

        /// <summary>
        /// A request of the member named, or of a visitor
        /// </summary>
        public static BehindLicence Member(ContentManageHost host, string name = null, string query = "")
        {
            var identity = name == null ? new ClaimsIdentity() : new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, name) }, "test");
            return new BehindLicence(host.Services, new ClaimsPrincipal(identity), query);
        }

        /// <summary>
        /// Makes this request a form post with the values given
        /// </summary>
        public BehindLicence Post(Dictionary<string, StringValues> form = null)
        {
            Http.Request.Method = HttpMethods.Post;
            Http.Request.ContentType = "application/x-www-form-urlencoded";
            Http.Request.Form = new FormCollection(form);
            return this;
        }

        public T Get<T>() => scope.ServiceProvider.GetRequiredService<T>();

        /// <summary>
        /// The controller as MVC creates it for an action of the area
        /// </summary>
        public T Controller<T>(string action = null) where T : ControllerBase
        {
            var controller = Get<T>();
            var routeData = new RouteData();
            routeData.Values["area"] = "ContentManage";
            routeData.Values["controller"] = typeof(T).Name.Replace("Controller", string.Empty);
            routeData.Values["action"] = action;
            controller.ControllerContext = new ControllerContext(new ActionContext(Http, routeData, new ControllerActionDescriptor
            {
                ControllerName = (string)routeData.Values["controller"],
                ActionName = action,
                ControllerTypeInfo = typeof(T).GetTypeInfo()
            }));
            return controller;
        }

        /// <summary>
        /// The authorization filter an action carries, run on this request: its result (null when it lets the request pass)
        /// </summary>
        public IActionResult Authorize<TFilter>(Type controller, string action) where TFilter : Attribute, IAuthorizationFilter
        {
            var filter = controller.GetMethods().Where(m => m.Name == action).Select(m => m.GetCustomAttribute<TFilter>()).First(f => f != null);
            var routeData = new RouteData();
            routeData.Values["controller"] = controller.Name.Replace("Controller", string.Empty);
            var context = new AuthorizationFilterContext(new ActionContext(Http, routeData, new ActionDescriptor()), new List<IFilterMetadata> { filter });
            filter.OnAuthorization(context);
            return context.Result;
        }

        public void Dispose()
        {
            accessor.HttpContext = previous;
            scope.Dispose();
        }
    }
}
