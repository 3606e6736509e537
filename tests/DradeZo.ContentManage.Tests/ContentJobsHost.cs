using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Claims;
using DradeZo.Host;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.ContentManage.Tests
{
    /// <summary>
    /// The host over a fresh PostgreSQL database (.ci/postgres), and requests of the seeded administrator behind the
    /// licence: the controller or logic is taken from the host's container with the SiteContext the middleware fills.
    /// </summary>
    public class ContentJobsHost : IDisposable
    {
        public WebApplication App { get; }

        public ContentJobsHost()
        {
            var root = Environment.GetEnvironmentVariable("CM_ROOT") ?? AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, ".ci", "postgres")))
            {
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            }
            Process.Start("bash", Path.Combine(root, ".ci", "postgres") + " start 14340 /tmp/cm-jobs-pg-" + (uint)root.GetHashCode()).WaitForExit();
            var database = "cm_jobs_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            App = Program.CreateApplication(new[] { "--ConnectionStrings:DefaultConnection=Host=127.0.0.1;Port=14340;Database=" + database + ";Username=postgres" });
        }

        /// <summary>
        /// A request scope signed in as the administrator (or a member when administratorName is null)
        /// </summary>
        public IServiceScope Request(string userName = "admin", bool administrator = true, System.Collections.Generic.Dictionary<string, Microsoft.Extensions.Primitives.StringValues> form = null)
        {
            var scope = App.Services.CreateScope();
            var claims = new[] { new Claim(ClaimTypes.Name, userName) };
            var context = new DefaultHttpContext { RequestServices = scope.ServiceProvider };
            context.User = new ClaimsPrincipal(new ClaimsIdentity(administrator ? new[] { claims[0], new Claim(ClaimTypes.Role, HostProviders.AdministratorRole) } : claims, "Test"));
            context.Request.Host = new HostString("127.0.0.1");
            context.Request.Method = "POST";
            context.Request.ContentType = "application/x-www-form-urlencoded";
            context.Request.Form = new FormCollection(form);
            App.Services.GetRequiredService<IHttpContextAccessor>().HttpContext = context;
            new SiteContextMiddleware(_ => System.Threading.Tasks.Task.CompletedTask)
                .InvokeAsync(context, scope.ServiceProvider.GetRequiredService<DradeZo.Modules.Common.Data.CommonDbContext>(),
                    scope.ServiceProvider.GetRequiredService<DradeZo.Foundation.Principal.IManagerProvider>(),
                    scope.ServiceProvider.GetRequiredService<DradeZo.Foundation.Principal.IUserProvider>()).Wait();
            return scope;
        }

        /// <summary>
        /// The controller as MVC creates it for an action of the area ContentManage
        /// </summary>
        public T Controller<T>(IServiceScope scope, string action) where T : ControllerBase
        {
            var controller = scope.ServiceProvider.GetRequiredService<T>();
            var http = scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext;
            var routeData = new RouteData();
            routeData.Values["area"] = "ContentManage";
            routeData.Values["controller"] = typeof(T).Name.Replace("Controller", "");
            routeData.Values["action"] = action;
            controller.ControllerContext = new ControllerContext(new Microsoft.AspNetCore.Mvc.ActionContext(http, routeData, new ControllerActionDescriptor
            {
                ControllerName = (string)routeData.Values["controller"], ActionName = action, ControllerTypeInfo = typeof(T).GetTypeInfo()
            }));
            return controller;
        }

        public void Dispose()
        {
            (App as IDisposable)?.Dispose();
        }
    }
}
