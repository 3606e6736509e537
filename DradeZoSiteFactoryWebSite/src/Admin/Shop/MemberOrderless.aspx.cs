/*
 * Builds the heading of a member's shopping list from the UserName, Year and Month query values.
 * It HTML-encodes each value before putting it into the label, so query text cannot inject markup.
 * Without a user name the label keeps whatever text the page gives it.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class MemberOrderliness : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                var userName = RequestString("UserName");
                var year = RequestString("Year");
                var month = RequestString("Month");
                if (!string.IsNullOrEmpty(userName))
                {
                    // Both Year and Month must be present for the dated title; if either is
                    // missing, the title names only the user.
                    if (string.IsNullOrEmpty(year) || string.IsNullOrEmpty(month))
                    {
                        this.LblTitle.Text = HttpUtility.HtmlEncode(userName) + " 购物清单";
                    }
                    else
                    {
                        // For example UserName "abc" with Month "5" gives "abc", a space, the
                        // encoded year with 年, then 5月 and the list suffix.
                        this.LblTitle.Text = HttpUtility.HtmlEncode(userName) + " " + HttpUtility.HtmlEncode(year) + "年" + HttpUtility.HtmlEncode(month) + "月购物清单";
                    }
                }
            }
        }
    }
}
