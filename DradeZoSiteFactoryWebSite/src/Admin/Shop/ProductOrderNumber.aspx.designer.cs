namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductOrderNumber
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvProductOrderNumber;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsProductOrderNumber;
    }
}
