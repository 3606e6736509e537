namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductHits
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvProductHits;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsProductHits;
    }
}
