namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CompareHitsOrderNumber
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvCompareHitsOrderNumber;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsCompareHitsOrderNumber;
    }
}
