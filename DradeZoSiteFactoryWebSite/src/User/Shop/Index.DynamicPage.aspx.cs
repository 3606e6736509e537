/*
 * Builds the online-shop home page, whose right pane is an iframe chosen by the Action query
 * parameter: the product publishing navigation for "Add", and product management otherwise. The
 * iframe markup is written into LitRight on every request, postbacks included.
 */
using System;
using System.Web.UI;

using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    /// <summary>
    /// 在线商店首页
    /// </summary>
    public class Index : DynamicPage
    {
        protected string m_RightSrc;
        protected DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected ExtendedLiteral LitLeft;
        protected ExtendedLiteral LitRight;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Page.Title = GetGlobalDynamicPage("User_Shop_Index_Page");
            }
            // Kept in a protected field, so the value is also open to the page markup.
            m_RightSrc = RequestString("Action");

            //如果用户要发布
            if (String.Compare(m_RightSrc, "Add", true, System.Globalization.CultureInfo.CurrentCulture) == 0)
            {
                LitRight.Text =
                    "<iframe id=\"contentright\" width=\"745px\" height=\"500px\" onload=\"dyniframesize()\" ondatabinding=\"dyniframesize()\" src=\"" + AppendUrl("NavProduct.aspx") +
                    "\" frameborder=\"0\" name=\"main_right\"></iframe>";
            }
            else
            {
                LitRight.Text =
                    "<iframe id=\"contentright\" width=\"745px\" height=\"500px\" onload=\"dyniframesize()\" ondatabinding=\"dyniframesize()\" src=\"" + AppendUrl("ProductManage.aspx") +
                    "\" frameborder=\"0\" name=\"main_right\"></iframe>";
            }
        }
    }
}
