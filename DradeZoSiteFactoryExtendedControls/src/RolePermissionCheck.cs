using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 扩展控件的权限检查：当前管理员没有操作码的权限时，IsChecked 为 true 的控件禁用，IsVisible 为 true 的控件隐藏
    /// </summary>
    internal static class RolePermissionCheck
    {
        internal static void Apply(WebControl control, OperateCode operateCode, bool isChecked, bool isVisible)
        {
            if ((isChecked || isVisible) && !RolePermissions.AccessCheck(operateCode))
            {
                if (isChecked)
                {
                    control.Enabled = false;
                }
                if (isVisible)
                {
                    control.Visible = false;
                }
            }
        }
    }
}
