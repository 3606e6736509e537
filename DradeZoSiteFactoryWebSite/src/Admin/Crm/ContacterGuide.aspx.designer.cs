namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ContacterGuide
    {
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedAnchor EahUserAdd;
    }
}
