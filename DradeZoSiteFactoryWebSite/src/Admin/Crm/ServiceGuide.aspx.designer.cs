namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ServiceGuide
    {
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedAnchor ServiceAdd;
    }
}
