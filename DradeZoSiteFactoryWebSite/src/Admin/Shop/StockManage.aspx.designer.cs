namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class StockManage
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.WebControls.ObjectDataSource ObsStock;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvStock;
        protected global::System.Web.UI.WebControls.Button BtnDelete;
        protected global::System.Web.UI.WebControls.Button BtnExportExcel;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.Panel PnlStockItem;
        protected global::System.Web.UI.WebControls.Label LblTitle;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvStockItem;
    }
}
