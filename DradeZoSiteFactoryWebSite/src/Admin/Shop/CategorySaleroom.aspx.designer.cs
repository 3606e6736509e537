namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CategorySaleroom
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected System.Web.UI.WebControls.Label LblTitle;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvCategorySaleroom;
        protected System.Web.UI.WebControls.ObjectDataSource OdsCategorySaleroom;
    }
}
