namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ShellOutClient
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.TextBox SelectFromerAdmin;
        protected global::System.Web.UI.WebControls.TextBox SelectNowadayAdmin;
        protected global::System.Web.UI.WebControls.CheckBox ChkFunctionary;
    }
}
