/*
 * Builds and runs the web host. CreateApplication registers framework services, the module's MVC
 * parts and database contexts, scans the module assembly for injectable types, reorders the
 * notification handlers and adds the host providers, then builds the app and hands it to
 * Configure. Configure sets static paths and helpers from the environment and configuration,
 * creates and seeds the database, and runs each module startup hook inside one scope. It then
 * wires the middleware, hubs, token endpoint and MVC area routes. All registration must come
 * before Build, and OrderNotificationHandlers must run after AddMediatR so the handler
 * registrations exist to reorder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using AutoMapper;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.AspNetCore.DependencyInjection;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.MediatR;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Redis;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.ContentManage;
using DradeZo.Modules.ContentManage.Business.UploadProviders;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Hubs;
using DradeZo.Modules.DataCenter.Data;
using DradeZo.Modules.Weibo.Data;
using Hangfire;
using Hangfire.InMemory;
using MediatR;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Infrastructure;
using Microsoft.AspNetCore.SignalR;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace DradeZo.Host
{
    /// <summary>
    /// 内容管理模块的宿主：登记模块的服务，建库，按模块的钩子启动它
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            CreateApplication(args).Run();
        }

        public static WebApplication CreateApplication(string[] args)
        {
            // 模块以本地时间写 DateTime（DateTime.Now），按 timestamp without time zone 保存
            AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
            // 设置文件不监视变化（inotify 实例有限）
            args = new[] { "--hostBuilder:reloadConfigOnChange=false" }.Concat(args).ToArray();
            // The content root is the application's base directory rather than the working
            // directory, so App_Data and wwwroot are resolved next to the binaries.
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory, WebRootPath = "wwwroot" });
            var moduleAssembly = typeof(ModuleStartup).Assembly;
            var services = builder.Services;

            services.AddHttpContextAccessor();
            services.AddMemoryCache();
            services.AddHttpClient();
            services.AddSignalR();
            services.AddSingleton<Microsoft.AspNetCore.SignalR.IUserIdProvider, Providers.NotificationUserIdProvider>();
            services.AddAuthentication(CookieAuthenticationDefaults.AuthenticationScheme).AddCookie();
            services.AddMvc(options =>
                {
                    // The conventional routing set up later through UseMvc needs endpoint routing
                    // turned off.
                    options.EnableEndpointRouting = false;
                    options.Conventions.Add(new NamespaceActionConvention());
                    // 前台页面的缓存设置（[ResponseCache(CacheProfileName = ...)]），取自设置 CacheProfiles
                    foreach (var profile in builder.Configuration.GetSection("CacheProfiles").GetChildren())
                    {
                        // Each child key under CacheProfiles becomes a profile name, bound to a
                        // CacheProfile.
                        options.CacheProfiles[profile.Key] = profile.Get<CacheProfile>();
                    }
                })
                .AddNewtonsoftJson(options => options.SerializerSettings.Converters.Add(new JsonElementConverter()))
                .AddApplicationPart(moduleAssembly)
                .AddControllersAsServices();

            // 各模块的数据库上下文：同一个库，数据库种类由 Database:Type 选定（BaseDbContext.OnConfiguring）
            services.AddDbContext<ContentManageDbContext>();
            services.AddDbContext<ContentManageHighGoDbContext>();
            services.AddDbContext<CommonDbContext>();
            services.AddDbContext<DataCenterDbContext>();
            services.AddDbContext<WeiboDbContext>();
            services.AddDbContext<TemplateEngineDbContext>();

            // The assembly scan comes first. AddMediatR then adds the handler registrations that
            // OrderNotificationHandlers removes and re-adds, which is why the reordering has to
            // follow it.
            AddInjectedServices(services, moduleAssembly);
            services.AddMediatR(moduleAssembly);
            OrderNotificationHandlers(services);
            services.AddAutoMapper(cfg => { }, moduleAssembly);
            // Hangfire keeps its jobs in memory, so queued jobs do not survive a restart.
            services.AddHangfire(configuration => configuration.UseInMemoryStorage());
            services.AddHangfireServer();
            services.AddHostedService<MessageConsumerService>();
            services.AddSingleton<IActionContextAccessor, ActionContextAccessor>();
            services.AddSingleton<IPowerCache, DefaultPowerCache>();
            // Any constructor that takes a Lazy<T> receives a LazyService<T>, which resolves T
            // from the same provider on first use.
            services.AddTransient(typeof(Lazy<>), typeof(LazyService<>));
            services.AddScoped<IUploadProviderFactory, ContentManageUploadProviderFactory>();
            HostProviders.Add(services);

            // Host:ValidateServices：启动时检查每个登记的服务（控制器也由容器创建）都能构造
            builder.Host.UseDefaultServiceProvider(o => { o.ValidateOnBuild = builder.Configuration.GetValue("Host:ValidateServices", false); o.ValidateScopes = false; });
            var app = builder.Build();
            // Configure runs before Run, so database setup and the module hooks finish before any
            // request is served.
            Configure(app);
            return app;
        }

        /// <summary>
        /// 实现 IInjectedService 的类（含开放泛型）以自身和所实现的接口登记；控制器、集线器、处理者及已登记的类的构造函数
        /// 所要的本程序集的具体类（逻辑、服务、仓储、帮助类等）以自身登记
        /// </summary>
        private static void AddInjectedServices(IServiceCollection services, Assembly assembly)
        {
            // Only top-level concrete classes are candidates; nested and abstract types are
            // skipped.
            var types = assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && !t.IsNested).ToList();
            // registered stops a type from being added twice; pending is the worklist of types
            // whose constructor parameters are still to be examined.
            var registered = new HashSet<Type>();
            var pending = new Queue<Type>();
            foreach (var type in types.Where(t => typeof(IInjectedService).IsAssignableFrom(t)))
            {
                services.AddScoped(type);
                registered.Add(type);
                pending.Enqueue(type);
                // Only interfaces declared in the module assembly become contracts; framework
                // interfaces are not mapped.
                foreach (var contract in type.GetInterfaces().Where(i => i != typeof(IInjectedService) && i.Assembly == assembly))
                {
                    if (!type.IsGenericTypeDefinition)
                    {
                        // Forwarding to the concrete registration makes every contract of the
                        // class share the one scoped instance.
                        services.AddScoped(contract, provider => provider.GetRequiredService(type));
                    }
                    else if (contract.IsGenericType && contract.GetGenericArguments().SequenceEqual(type.GetGenericArguments()))
                    {
                        // An open generic maps its interface definition only when the interface
                        // uses the class's type parameters in the same order. For example, Repo<T>
                        // : IRepo<T> maps, but Repo<T> : IRepo<int> does not.
                        services.AddScoped(contract.GetGenericTypeDefinition(), type);
                    }
                }
            }
            foreach (var type in types.Where(t => typeof(ControllerBase).IsAssignableFrom(t) || typeof(Hub).IsAssignableFrom(t)
                                                  || t.GetInterfaces().Any(i => i.IsGenericType && i.Namespace == typeof(IMediator).Namespace)))
            {
                // Controllers, hubs and classes implementing a generic MediatR interface are only
                // queued here, not registered, so that their constructor dependencies are found.
                pending.Enqueue(type);
            }
            // 模块启动时从容器取出的逻辑类与提供程序（ModuleStartup 中的 GetService）
            foreach (var type in types.Where(t => t.IsPublic && !t.IsGenericTypeDefinition && IsLogicOrProvider(t) && registered.Add(t)))
            {
                // The filter's registered.Add call both skips types already registered above and
                // marks these, so each one is added only once.
                services.AddScoped(type);
                pending.Enqueue(type);
            }
            // The loop ends because a type is enqueued again only when registered.Add succeeds,
            // which happens at most once per type.
            while (pending.Count > 0)
            {
                // Parameters of every public constructor are examined, not only the constructor
                // the container will choose.
                foreach (var parameter in pending.Dequeue().GetConstructors().SelectMany(c => c.GetParameters()))
                {
                    var type = parameter.ParameterType;
                    if (type.ContainsGenericParameters && type.IsGenericType)
                    {
                        // An open constructed parameter such as Repo<T> is reduced to its
                        // definition Repo<>, so it is registered as an open generic.
                        type = type.GetGenericTypeDefinition();
                    }
                    var definition = type.IsGenericType ? type.GetGenericTypeDefinition() : type;
                    // Only concrete classes from the module assembly qualify; interfaces, abstract
                    // classes, generic parameters and types from other assemblies are not
                    // registered here.
                    if (definition.Assembly == assembly && !type.IsGenericParameter && type.IsClass && !type.IsAbstract && registered.Add(type))
                    {
                        services.AddScoped(type);
                        pending.Enqueue(type);
                    }
                }
            }
        }

        /// <summary>
        /// 类名或其基类名以 Logic、Service、Repository、Provider 或 Observer 结尾，构造函数只取服务
        /// </summary>
        private static bool IsLogicOrProvider(Type type)
        {
            // The base class name has its generic arity suffix removed, so a base named
            // BaseLogic`1 is tested as BaseLogic. A null base gives an empty string, which ends
            // with none of the suffixes.
            var names = new[] { type.Name, type.BaseType?.Name.Split('`')[0] ?? string.Empty };
            // Suffix matching is case-sensitive, and constructibility is checked to a depth of 3.
            return names.Any(name => new[] { "Logic", "Service", "Repository", "Provider", "Observer" }.Any(name.EndsWith)) && IsConstructible(type, 3);
        }

        /// <summary>
        /// 构造函数的参数都可由容器给出：接口、其他程序集的类或本身可构造的具体类（不是基本类型、字符串或对象）
        /// </summary>
        private static bool IsConstructible(Type type, int depth)
        {
            // Depth bounds the recursion: at zero the answer is false, so a chain of concrete
            // parameter classes deeper than the limit, or a constructor cycle, counts as not
            // constructible. One qualifying public constructor is enough, and a parameterless one
            // passes immediately.
            return depth > 0 && type.GetConstructors().Any(c => c.GetParameters().All(p =>
            {
                var t = p.ParameterType;
                if (t.IsPrimitive || t == typeof(string) || t == typeof(object))
                {
                    return false;
                }
                // Interfaces, generic types, generic parameters and types from other assemblies
                // count as resolvable. A concrete class from the same assembly must itself pass
                // with one less depth, and an abstract class from that assembly fails.
                return t.IsInterface || t.IsGenericType || t.IsGenericParameter || t.Assembly != type.Assembly || (!t.IsAbstract && IsConstructible(t, depth - 1));
            }));
        }

        /// <summary>
        /// 通知处理者按 EventOrder 登记（MediatR 按登记顺序执行），没有此特性的最后；每个处理者只登记一次
        /// （MediatR 的程序集扫描已登记过它们）
        /// </summary>
        private static void OrderNotificationHandlers(IServiceCollection services)
        {
            // Collects every INotificationHandler<> registration in the collection, both closed
            // and open.
            var handlers = services.Where(d => d.ServiceType.IsGenericType && d.ServiceType.GetGenericTypeDefinition() == typeof(INotificationHandler<>)).ToList();
            foreach (var handler in handlers)
            {
                // All of them are removed first, so that re-adding them below sets their order in
                // the collection.
                services.Remove(handler);
            }
            // Grouping by service and implementation type drops duplicate registrations. OrderBy
            // is stable, so handlers with equal Order keep their registration order. Handlers
            // without the attribute sort last at int.MaxValue, as do descriptors with no
            // ImplementationType.
            foreach (var handler in handlers.GroupBy(d => (d.ServiceType, d.ImplementationType)).Select(g => g.First())
                         .OrderBy(d => d.ImplementationType?.GetCustomAttribute<EventOrderAttribute>()?.Order ?? int.MaxValue))
            {
                services.Add(handler);
            }
        }

        private static void Configure(WebApplication app)
        {
            var configuration = app.Configuration;
            var accessor = app.Services.GetRequiredService<IHttpContextAccessor>();
            // The static helpers receive the accessor before any module hook or request can read
            // the current context.
            SiteContext.Configure(accessor);
            HttpContextTemp.Configure(accessor);
            ServerHelper.ContentRootPath = app.Environment.ContentRootPath;
            // The web root is built from the content root, and the directory is created so that it
            // exists even on the first run.
            ServerHelper.WebRootPath = Path.Combine(app.Environment.ContentRootPath, "wwwroot");
            Directory.CreateDirectory(ServerHelper.WebRootPath);
            StaticPathHelper.RootPhysicalPath = ServerHelper.WebRootPath;
            BaseConfig<SiteConfig>.ConfigDirectory = Path.Combine(app.Environment.ContentRootPath, "App_Data", "Config");
            LoggerExtensions.LogDirectory = Path.Combine(app.Environment.ContentRootPath, "App_Data", "Logs");
            RedisHelper.ConnectionString = configuration["Redis:ConnectionString"];
            // ProductName keeps its existing value when the setting is missing.
            SystemInfo.ProductName = configuration["SystemInfo:ProductName"] ?? SystemInfo.ProductName;
            NotificationMessageHelper.Services = app.Services;

            // Database setup runs before the module hooks below, so the hooks find the tables
            // already created and seeded.
            DatabaseSetup.CreateAndSeed(app.Services);

            using (var scope = app.Services.CreateScope())
            {
                // Every concrete IConfigureServices class in the module assembly is created
                // through its parameterless constructor and given the scoped provider;
                // Activator.CreateInstance throws if a class has no such constructor.
                foreach (var type in typeof(ModuleStartup).Assembly.GetTypes().Where(t => typeof(IConfigureServices).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract))
                {
                    ((IConfigureServices)Activator.CreateInstance(type)).ConfigureServices(scope.ServiceProvider);
                }
                // Runs after the hooks in the same scope, whose scoped services are disposed when
                // the using block ends.
                ContentManageInit.PostApplicationStart(scope.ServiceProvider);
            }

            // Authentication runs before output caching, so the cache policy can see whether the
            // user is signed in and skip the cache for them.
            app.UseStaticFiles();
            app.UseAuthentication();
            app.UseMiddleware<SiteContextMiddleware>();
            app.UseOutputCache();
            app.MapHub<ContentManageHub>("/hubs/contentmanage");
            app.MapHub<NotificationHub>("/hubs/notification");
            // A minimal API endpoint; its CommonDbContext parameter is resolved from the request's
            // services.
            app.MapPost("/token/", ApiTokenEndpoint.Issue);
            var areaName = new ModuleAreaRegistration().AreaName;
            app.UseMvc(routes =>
            {
                routes.MapContentManageRoute();
                // NamespaceActionConvention checks the Namespaces data token, so the admin and API
                // routes reach only controllers in their own namespace even when controller names
                // match. The admin route defaults to the Index action, while the API route needs
                // an explicit action.
                routes.MapAreaRoute("Admin." + areaName, areaName, "Admin/" + areaName + "/{controller}/{action}/{id?}", new { action = "Index" }, null,
                    new { Namespaces = new[] { "DradeZo.Modules.ContentManage.Admin.Controllers" } });
                routes.MapAreaRoute("Api." + areaName, areaName, "api/" + areaName + "/{controller}/{action}/{id?}", null, null,
                    new { Namespaces = new[] { "DradeZo.Modules.ContentManage.Api" } });
            });
        }
    }
}
