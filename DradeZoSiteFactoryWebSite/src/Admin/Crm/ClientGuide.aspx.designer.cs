namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ClientGuide
    {
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedAnchor ClientAdd;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedAnchor CompanyClientAdd;
        protected global::System.Web.UI.WebControls.Repeater RptClientGroup;
        protected global::System.Web.UI.WebControls.Repeater RptPhaseType;
    }
}
