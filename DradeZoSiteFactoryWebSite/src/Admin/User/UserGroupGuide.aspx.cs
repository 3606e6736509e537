/*
 * Admin guide page for member groups with links to group management and adding; loading it first
 * runs the business access check for the 用户组管理 operation.
 */
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public partial class UserGroupGuide : AdminPage
    {
        protected ExtendedAnchor EahUserGroupsManage;
        protected ExtendedAnchor EahUserGroupsAdd;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            RolePermissions.BusinessAccessCheck(OperateCode.用户组管理);
        }
    }
}
