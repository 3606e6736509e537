namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public partial class RegisterCommission
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrAll;
        protected global::System.Web.UI.WebControls.LinkButton LinkAll;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrGathered;
        protected global::System.Web.UI.WebControls.LinkButton LinkGathered;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrUnGather;
        protected global::System.Web.UI.WebControls.LinkButton LinkUnGather;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvRegister;
        protected global::System.Web.UI.WebControls.HiddenField HdnCommissionStatus;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsSearch;
    }
}
