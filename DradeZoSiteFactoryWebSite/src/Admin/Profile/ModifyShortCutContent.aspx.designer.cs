namespace DradeZo.SiteFactory.WebSite.Admin.Profile
{
    public partial class ModifyShortCutContent
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected global::System.Web.UI.ScriptManager SmgeRegion;

        protected global::System.Web.UI.WebControls.TextBox TxtShortCutContent;

        protected global::System.Web.UI.WebControls.Button BtnSubmit;

        protected global::System.Web.UI.WebControls.Button BtnCancle;
    }
}
