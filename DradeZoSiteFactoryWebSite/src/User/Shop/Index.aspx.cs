/*
 * Shop home of the user center. It sets the page title on first load and fills LitRight with an
 * iframe. The iframe shows NavProduct.aspx when Action is "Add" and ProductManage.aspx otherwise.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.ExtendedControls;


namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public class Index : UserPage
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
    m_RightSrc = BasePage.RequestString("Action");
            // The comparison ignores case, so "add" also opens the node picker. A missing Action
            // does not match and falls to the product list.
            if (string.Compare(m_RightSrc,"Add",true,CultureInfo.CurrentCulture)==0)
        {
            // The iframe runs the dyniframesize script when it loads, and AppendUrl builds its
            // source address.
            LitRight.Text = "<iframe id=\"contentright\" width=\"740px\" height=\"500px\" onload=\"dyniframesize()\" ondatabinding=\"dyniframesize()\" src=\"" + BasePage.AppendUrl("NavProduct.aspx") + "\" frameborder=\"0\" name=\"main_right\"></iframe>";

        }
        else
        {
            LitRight.Text = "<iframe id=\"contentright\" width=\"740px\" height=\"500px\" onload=\"dyniframesize()\" ondatabinding=\"dyniframesize()\" src=\"" + BasePage.AppendUrl("ProductManage.aspx") + "\" frameborder=\"0\" name=\"main_right\"></iframe>";
        }
        }




    }
}
