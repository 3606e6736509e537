namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class SaleCount
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsSaleCount;
        protected global::DradeZo.Framework.Controls.ExtendedGridView GdvSaleCount;
    }
}
