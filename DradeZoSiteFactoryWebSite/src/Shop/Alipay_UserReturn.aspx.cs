/*
 * Shows the user name and generated password after an Alipay-based registration, then offers
 * buttons to go on to the shopping cart or to change the password. The name comes from the query
 * string and the password from the AlipayUserPassword session value.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Bll.Accessories;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    public class Alipay_UserReturn : DynamicPage
    {
        protected HtmlForm form1;
        protected Literal Literal5;
        protected Label lblUserName;
        protected Literal Literal6;
        protected Label lblUserPassword;
        protected Button BtnSetPassword;
        protected Button BtnGoShopCart;
        protected Label Label1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                string userName = BasePage.RequestString("userName");
                // The flag is lowercased before the comparison, so "True" or "TRUE" also appends
                // the note saying the name was generated because the Alipay name was already
                // taken.
                if (BasePage.RequestStringToLower("isExistsUserName")=="true")
                {
                    userName += "（由于您的支付宝用户名在本站已存在，因此系统为您生成本用户名，请牢记）";
                }

                // If the session value is missing, this is null and the password label is left
                // empty.
                string userPassword = Session["AlipayUserPassword"] as string;

                lblUserName.Text = userName;
                lblUserPassword.Text = userPassword;
            }
        }

        protected void BtnGoShopCart_Click(object sender, EventArgs e)
        {
            // The cart page name comes from the shop configuration and is resolved under ~/Shop/.
            DynamicResponseRedirect("~/Shop/" + SiteConfig.ShopConfig.ShoppingCartPage);
        }

        protected void BtnSetPassword_Click(object sender, EventArgs e)
        {
            DynamicResponseRedirect("~/User/Info/Password.aspx");
        }
    }
}
