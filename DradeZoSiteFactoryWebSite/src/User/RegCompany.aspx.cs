/*
 * Company registration page in the user area: on first load it sets the title and shows an error
 * message when company registration is turned off while the Producer product option is enabled.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;
using Resources;

namespace DradeZo.SiteFactory.WebSite.User
{
    public class RegCompany : UserPage
    {
        protected UserNavigation UserCenterNavigation;
        protected ExtendedSiteMapPath YourPosition;
        protected HtmlForm form1;
        protected Label LblTitle;
        protected Localize Localize1;
        protected TextBox TxtCompanyName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrCompanyName;
        protected System.Web.UI.WebControls.RegularExpressionValidator ValeCompanyName;
        protected Button BtnSubmit;

		/// <summary>
		/// Returns the entered company name exactly as typed, without trimming.
		/// </summary>
		public string CompanyName
		{
			get { return TxtCompanyName.Text; }
		}

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Page.Title = DynamicPageResources.User_Company_RegCompany_Page;

                // Both conditions must hold: with registration disabled but no Producer product,
                // the page loads without the error.
                if (!SiteConfig.UserConfig.EnableRegCompany && SiteConfig.CheckProduct(ProductOptions.Producer))
                {
                    WriteErrMsg(DynamicPageResources.User_RegCompany_EnableRegCompany);
                }
            }
        }
    }
}
