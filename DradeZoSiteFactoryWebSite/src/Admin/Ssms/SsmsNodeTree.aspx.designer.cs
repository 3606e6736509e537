namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class SsmsNodeTree
    {
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblNavigationLink;
        protected global::DradeZo.Framework.Controls.XLoadTree XLoadNodeTree;
    }
}
