namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CategorySaleroom
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.Label LblTitle;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvCategorySaleroom;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsCategorySaleroom;
    }
}
