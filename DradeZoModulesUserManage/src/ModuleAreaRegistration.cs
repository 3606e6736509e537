/*
 * Registers this area's front-end routes: a short "User/{action}" route goes to the Account
 * controller, and then the base registration runs with an empty area name.
 */
using System.Web;
using System.Web.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.UserManage;

namespace DradeZo.Modules.UserManage
{
    public class ModuleAreaRegistration : BaseAreaRegistration
    {
        public const string ModuleName = "UserManage";

        public override string AreaName
        {
            get
            {
                return ModuleName;
            }
        }

        public override void RegisterFrontArea(AreaRegistrationContext context, string areaName = "")
        {
            // For example, "/User" resolves to Account.Manage and "/User/Login" to Account.Login
            // in this area. The route is added before base.RegisterFrontArea is called.
            context.Routes.Add("User", new PowerRoute(
                 url: "User/{action}",
                 defaults: new
                 {
                     area = AreaName,
                     controller = "Account",
                     action = "Manage",
                     id = UrlParameter.Optional
                 }, dataTokens: AreaFrontRouteDataTokens));
            base.RegisterFrontArea(context, "");
        }
    }
}
