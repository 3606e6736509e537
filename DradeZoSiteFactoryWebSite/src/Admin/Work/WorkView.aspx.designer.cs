namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public partial class WorkView
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedRepeater RepModel;
    }
}
