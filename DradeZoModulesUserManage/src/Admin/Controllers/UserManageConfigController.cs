/*
 * Admin settings controller for the user-manage module: it rejects a config that has no login way
 * selected before passing it to the base save.
 */
using System.Web.Mvc;
using DradeZo.Foundation;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.UserManage.Configurations;
using DradeZo.Modules.UserManage.Models;
using UserManageConfig = DradeZo.Modules.UserManage.Configurations.UserManageConfig;

namespace DradeZo.Modules.UserManage.Admin.Controllers
{
    [Area("UserManage")]
    public class UserManageConfigController : ConfigController<UserManageConfig>
    {
        [HttpPost]
        [ValidateInput(false)]
        [ValidateAntiForgeryToken]
        public override ActionResult Config(UserManageConfig config)
        {
            // LoginWayType.None means no login way is chosen, so a warning is returned and
            // base.Config is never reached.
            if (config.LoginWay == LoginWayType.None)
            {
                return WarningMessage("会员登录方式至少选择一个。", "", "");
            }
            return base.Config(config);
        }
    }
}
