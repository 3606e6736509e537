namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CompareHitsOrderNumber
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvCompareHitsOrderNumber;
        protected System.Web.UI.WebControls.ObjectDataSource OdsCompareHitsOrderNumber;
    }
}
