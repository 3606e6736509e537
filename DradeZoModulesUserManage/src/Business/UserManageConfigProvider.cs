/*
 * Implements the foundation's IUserManageConfigProvider by returning the shared
 * BaseConfig<UserManageConfig>.Instance settings object.
 */
using DradeZo.Modules.UserManage.Admin.BusinessLogic;
using DradeZo.Foundation.Web;
using DradeZo.Modules.UserManage.Admin.ViewModels;
using DradeZo.Foundation.Config;
using DradeZo.Modules.UserManage.Configurations;

namespace DradeZo.Modules.UserManage.Business
{
    public class UserManageConfigProvider : DradeZo.Foundation.Provider.IUserManageConfigProvider
    {
        public IUserManageConfig GetUserManageConfig()
        {
            return BaseConfig<Configurations.UserManageConfig>.Instance;
        }
    }
}
