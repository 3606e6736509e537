namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class SaleListUI
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvSaleList;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsSaleList;
    }
}
