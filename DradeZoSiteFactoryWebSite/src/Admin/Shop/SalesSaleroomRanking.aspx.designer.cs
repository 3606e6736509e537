namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class SalesSaleroomRanking
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.Label LblStarTime;
        protected global::System.Web.UI.WebControls.Label LblEndTime;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvSalesRanking;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsSalesRanking;
        protected global::System.Web.UI.WebControls.Label LblNoSalesAdmin;
        protected global::System.Web.UI.WebControls.Button BtnBack;
    }
}
