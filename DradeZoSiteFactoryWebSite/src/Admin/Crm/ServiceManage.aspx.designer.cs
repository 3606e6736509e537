namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ServiceManage
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitAll;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitUnFinish;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitFinish;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvService;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsService;
        protected global::System.Web.UI.WebControls.HiddenField HdnType;
        protected global::System.Web.UI.WebControls.HiddenField HdnComplexSearch;
    }
}
