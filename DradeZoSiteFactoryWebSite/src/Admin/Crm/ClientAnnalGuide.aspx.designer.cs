namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ClientAnnalGuide
    {
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedAnchor ClientAnnalAdd;
    }
}
