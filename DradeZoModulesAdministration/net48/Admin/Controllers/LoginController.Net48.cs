/*
 * Serves the administrator login form and checks submitted credentials through ManagerProvider. On
 * success it writes the admin cookie from a forms-authentication ticket that holds the
 * administrator id. Failed attempts are recorded under AdminLogin and logged as warnings. Logout
 * removes the admin cookie. The area registration maps Admin/Login and Admin/Logout to this
 * controller.
 */
using System.Web.Mvc;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.Administration.Admin.Controllers
{
    /// <summary>
    /// 管理员登录与退出（.NET Framework 版，AdminAuthorize 所需的最少部分）：/Admin/Login 验证名称和密码后写入管理员 Cookie
    /// </summary>
    public class LoginController : Controller
    {
        [HttpGet]
        public ActionResult Login(string returnUrl)
        {
            ViewBag.ReturnUrl = returnUrl;
            return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [CheckLock(RequestType.AdminLogin)]
        public ActionResult Login(string administratorName, string password, string returnUrl)
        {
            Administrator administrator = new ManagerProvider().SignIn(administratorName, password);
            if (administrator == null)
            {
                // Recorded under RequestType.AdminLogin, the same request type that the CheckLock
                // attribute on this action names.
                UserRequestRecorder.AddLockActionHistory(RequestType.AdminLogin);
                Logger.AddLog(LogType.Warn, "管理员登录失败", "管理员名称或密码不正确", administratorName);
                return new ErrorResult("管理员名称或密码不正确，请重新输入。", Url.Action("Login", new { returnUrl }));
            }
            // The ticket's name is the administrator id as a string, and its user data is empty.
            ManageCookies.CreateAdminCookie(TicketHelper.CreateFormsAuthenticationTicket(administrator.AdministratorId.ToString(), string.Empty));
            Logger.AddLog(LogType.Operation, "管理员登录成功", string.Empty, administratorName);
            // Url.IsLocalUrl turns down absolute URLs to other hosts. Those requests, and requests
            // with no return URL, go to the user-management page instead.
            return Redirect(Url.IsLocalUrl(returnUrl) ? returnUrl : Url.Content("~/Admin/UserManage/User/Manage"));
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Logout()
        {
            ManageCookies.RemoveCustomCookie(ManageCookies.AdminCookieName);
            return RedirectToAction("Login");
        }
    }

    /// <summary>
    /// 管理员登录的路由：/Admin/Login、/Admin/Logout
    /// </summary>
    public class AdministrationAreaRegistration : AreaRegistration
    {
        public override string AreaName => "Administration";

        public override void RegisterArea(AreaRegistrationContext context)
        {
            // The constraint limits {action} to Login or Logout, and the namespace argument ties
            // the route to this controller's namespace.
            context.MapRoute("Administration_Login", "Admin/{action}", new { controller = "Login", action = "Login" },
                new { action = "Login|Logout" }, new[] { typeof(LoginController).Namespace });
        }
    }
}
