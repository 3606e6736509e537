namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public partial class ChangeUser
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected global::System.Web.UI.ScriptManager SmgeRegion;

        protected global::System.Web.UI.WebControls.TextBox TxtUserName;

        protected global::DradeZo.SiteFactory.WebSite.Controls.FloatingDialog FdSelectUser;
    }
}
