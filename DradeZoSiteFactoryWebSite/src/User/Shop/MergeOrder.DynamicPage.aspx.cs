/*
 * Hosts the order-merging control for the signed-in user after checking the merge permission. On
 * the first load it passes the user name and the ShowOrder return URL to MergeOrder1, which does
 * the actual merging. The ScriptManager is there for partial-page updates inside that control.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    /// <summary>
    /// 合并订单页
    /// </summary>
    public class MergeOrder : DynamicPage
    {
        protected DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected HtmlForm form1;
        protected ScriptManager SmgeRegion;
        protected DradeZo.SiteFactory.WebSite.Controls.MergeOrder MergeOrder1;

        protected void Page_Load(object sender, EventArgs e)
        {

            // The permission check and control setup run only on the first load, not on postbacks.
            if (!Page.IsPostBack)
            {
                UserPurviewInfo CurrentUserPurviewInfo = (UserPurviewInfo)PEContext.Current.User.PurviewInfo;
                if (!UserPermissions.CheckPurview(CheckCode.合并订单, CurrentUserPurviewInfo))
                {
                    WriteErrMsg(GetGlobalDynamicPage("User_Shop_MergeOrder_ErrorPurview"));
                }
                Page.Title = GetGlobalDynamicPage("User_Shop_MergeOrder_Page");
                MergeOrder1.OrderUserName = PEContext.Current.User.UserName;
                // After merging, the control returns the user to the order detail page.
                MergeOrder1.Returnurl = AppendUrl("ShowOrder.aspx");
            }
        }
    }
}
