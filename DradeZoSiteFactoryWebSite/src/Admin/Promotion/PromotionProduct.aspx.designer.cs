namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public partial class PromotionProduct
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected System.Web.UI.ScriptManager ScriptManager1;

        protected System.Web.UI.UpdatePanel UpdatePanel1;

        protected DradeZo.Framework.Controls.ExtendedGridView EgvPromotion;

        protected System.Web.UI.WebControls.ObjectDataSource OdsPromotion;

        protected DradeZo.SiteFactory.WebSite.Controls.FloatingDialog FdAddProduct;

        protected System.Web.UI.WebControls.Button EBtnBatchDelete;

        protected System.Web.UI.WebControls.Button EBtnBatchSave;
    }
}
