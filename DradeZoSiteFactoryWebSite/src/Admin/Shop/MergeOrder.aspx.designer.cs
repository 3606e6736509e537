namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class MergeOrder
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected global::System.Web.UI.ScriptManager SmgeRegion;

        protected global::DradeZo.SiteFactory.WebSite.Controls.MergeOrder MergeOrder1;
    }
}
