namespace DradeZo.SiteFactory.WebSite.Admin.Contents
{
    public partial class ContentHashProgress
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
    }
}
