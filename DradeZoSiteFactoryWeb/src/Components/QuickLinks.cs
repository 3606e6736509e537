using System.Web.Script.Services;
using System.Web.Services;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.Web.Components
{
    /// <summary>
    /// 保存当前管理员的快捷菜单（AdminProfile.QuickLinksConfig），快捷菜单排序页（Admin/Profile/QuickLinksSort.aspx）
    /// 通过脚本调用，服务地址为 Admin/Profile/QuickLinks.asmx
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ScriptService]
    public class QuickLinks : WebService
    {
        /// <summary>
        /// 保存快捷菜单：order 为后台菜单项的 id，按显示顺序以逗号分隔；没有登录时不保存，返回 false
        /// </summary>
        [WebMethod]
        public bool Save(string order)
        {
            AdminPrincipal admin = PEContext.Current.Admin;
            if (!admin.Identity.IsAuthenticated)
            {
                return false;
            }
            AdminProfileInfo profile = AdminProfile.GetAdminProfile(admin.AdminName);
            profile.QuickLinksConfig = order ?? string.Empty;
            return profile.IsNull ? AdminProfile.Add(profile) : AdminProfile.Update(profile);
        }
    }
}
