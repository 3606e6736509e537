/*
 * Runs the company registration page. On first load it sets the localized title and writes an
 * error message when company registration is switched off in the user settings. It exposes the
 * entered company name through CompanyName.
 */
using System;

using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.User
{
    public partial class RegCompany : DynamicPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

                Page.Title = GetGlobalDynamicPage("User_Company_RegCompany_Page");
                if (!SiteConfig.UserConfig.EnableRegCompany)
                {
                    this.WriteErrMsg(GetGlobalDynamicPage("User_RegCompany_EnableRegCompany"));
                }
            }
        }
        #region Property

        /// <summary>
        /// Returns the text box value exactly as typed, without trimming.
        /// </summary>
        public string CompanyName
        {
            get { return TxtCompanyName.Text; }
        }
        #endregion
    }
}
