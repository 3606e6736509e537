using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    /// <summary>
    /// 会员中心导航菜单的基类：菜单的 Repeater（RptMenu）、会员的权限（PurviewInfo，菜单组和菜单项按它显示）、
    /// 会员是否是代理商，以及当前的选项卡（Tab，如 "content"、"shop"）。
    /// </summary>
    public class UserNavigation : BaseUserControl
    {
        /// <summary>
        /// 菜单组
        /// </summary>
        protected Repeater RptMenu;

        /// <summary>
        /// 会员的权限
        /// </summary>
        protected UserPurviewInfo PurviewInfo;

        /// <summary>
        /// 会员所在的会员组是否是代理商组
        /// </summary>
        protected bool m_IsAgent;

        /// <summary>
        /// 当前的选项卡
        /// </summary>
        public string Tab { get; set; }

        /// <summary>
        /// 注册菜单用的 jQuery
        /// </summary>
        protected void InitJavaScript()
        {
            Page.ClientScript.RegisterClientScriptInclude(typeof(UserNavigation), "jQuery", Page.ResolveUrl("~/JS/jquery.pack.js"));
        }
    }
}
