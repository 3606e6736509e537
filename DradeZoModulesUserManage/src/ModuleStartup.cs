/*
 * Hooks the module into shared registries when the application starts. It registers an upload
 * provider, the EF migrations configuration, and callbacks for site, department and user-merge
 * handling, each keyed by ModuleName. When a mini-program AppId is configured, it also starts
 * Senparc's global registration and registers that AppId and secret.
 */
using DradeZo.Modules.UserManage.Business;
using DradeZo.Foundation.Provider;
using System.Data.Entity.Migrations;
using DradeZo.Foundation.Web;
using DradeZo.Modules.UserManage.Migrations;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Config;
using System.Web.Hosting;
using System.Configuration;
using Senparc.CO2NET.RegisterServices;
using Senparc.Weixin.MP;
using Senparc.CO2NET;
using Senparc.Weixin;
using Senparc.Weixin.WxOpen;

namespace DradeZo.Modules.UserManage
{
    public class ModuleStartup
    {
        public static void PreApplicationStart()
        {

            UploadProviders.Register(new CreateUserViewModelHeadUploadProvider());
            InstallProviders.AddMigrationsConfiguration(() => new Configuration());
            // Every registry entry uses ModuleName as its key, the same constant the area
            // registration returns as AreaName. Running startup again assigns the same keys rather
            // than adding new ones.
            RelationDeleteManager.SiteRelations[ModuleAreaRegistration.ModuleName] = RelationDeleteHelper.DeleteSiteRelation;
            RelationDeleteManager.InitSiteDatas[ModuleAreaRegistration.ModuleName] = InitModulesData.InitSiteData;
            UserRelationManager.MergeUserEvents[ModuleAreaRegistration.ModuleName] = RelationDeleteHelper.ModifyUserRelation;
            RelationDeleteManager.DepartmentRelations[ModuleAreaRegistration.ModuleName] = RelationDeleteHelper.DeleteDepartmentRelation;

            //小程序注册
            if (!string.IsNullOrEmpty(WeixinQrCodeLoginConfig.Instance.WXMiniProgramAppId))
            {
                // This block is reached only when WXMiniProgramAppId is non-empty, so a null or
                // blank AppId skips all Senparc setup. RegisterMpAccount and RegisterMpJsApiTicket
                // get the same AppId, secret and label.
                var register = Senparc.CO2NET.Register.UseSenparcGlobal(RegisterService.Start(new SenparcSetting()),false);
                register.RegisterMpAccount(WeixinQrCodeLoginConfig.Instance.WXMiniProgramAppId, WeixinQrCodeLoginConfig.Instance.WXMiniProgramAppSecret, "微信小程序");
                register.RegisterMpJsApiTicket(WeixinQrCodeLoginConfig.Instance.WXMiniProgramAppId, WeixinQrCodeLoginConfig.Instance.WXMiniProgramAppSecret, "微信小程序");
            }
        }
    }
}
