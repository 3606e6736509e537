using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.UserManage;

namespace DradeZo.UserManage.Host
{
    /// <summary>
    /// 宿主：注册模块的区域、路由与 Web API，启动模块（ModuleStartup），再把数据库迁移到最新（公共模块的在先）
    /// </summary>
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            ModelMetadataProviders.Current = new DynamicModelMetadataProvider();
            ModelBinderProviders.BinderProviders.Add(new FlagsEnumModelBinderProvider());
            InstallProviders.AddMigrationsConfiguration(() => new Modules.Common.Migrations.Configuration());
            ModuleStartup.PreApplicationStart();
            GlobalConfiguration.Configure(WebApiConfig.Register);
            AreaRegistration.RegisterAllAreas();
            var module = new ModuleAreaRegistration();
            module.RegisterFrontArea(new AreaRegistrationContext(module.AreaName, RouteTable.Routes));
            RouteTable.Routes.MapRoute("Home", "", new { area = module.AreaName, controller = "Account", action = "Login" }, new[] { typeof(ModuleAreaRegistration).Namespace + ".Controllers" })
                .DataTokens["area"] = module.AreaName;
            InstallProviders.UpdateDatabase();
        }
    }
}
