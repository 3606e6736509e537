using System.Web.Http;

namespace DradeZo.UserManage.Host
{
    /// <summary>
    /// Web API：模块的接口在 api/{controller}/{action}（如 api/UserManage/GetUserById?userId=1）
    /// </summary>
    public static class WebApiConfig
    {
        public static void Register(HttpConfiguration config)
        {
            config.Routes.MapHttpRoute("ModuleApi", "api/{controller}/{action}");
        }
    }
}
