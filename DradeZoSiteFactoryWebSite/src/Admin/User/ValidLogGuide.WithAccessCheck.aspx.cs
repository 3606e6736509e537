/*
 * Requires member-management business access each time the validity-log guide page loads, and adds
 * no other behaviour.
 */
using System;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    /// <summary>
    /// 历史有效期
    /// </summary>
    public partial class ValidLogGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            RolePermissions.BusinessAccessCheck(OperateCode.MemberManageOperateCode);
        }
    }
}
