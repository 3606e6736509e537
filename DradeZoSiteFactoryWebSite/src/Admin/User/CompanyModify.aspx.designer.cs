namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public partial class CompanyModify
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::DradeZo.SiteFactory.WebSite.Controls.CompanyControl Company1;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSave;
    }
}
