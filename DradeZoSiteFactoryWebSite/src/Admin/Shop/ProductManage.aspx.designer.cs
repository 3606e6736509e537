namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductManage
    {
        protected global::System.Web.UI.ScriptManager ScriptManageContent;
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.DropDownList DropRescentQuery;
        protected global::System.Web.UI.WebControls.DropDownList dropSaleState;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitAll;
        protected global::System.Web.UI.WebControls.LinkButton LinkAll;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitUpToSnuff;
        protected global::System.Web.UI.WebControls.LinkButton LinkUpToSnuff;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitSpecialPrice;
        protected global::System.Web.UI.WebControls.LinkButton LinkSpecialPrice;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitWholesale;
        protected global::System.Web.UI.WebControls.LinkButton LinkWholesale;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitHotSale;
        protected global::System.Web.UI.WebControls.LinkButton LinkHotSale;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitNew;
        protected global::System.Web.UI.WebControls.LinkButton LinkNew;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitBest;
        protected global::System.Web.UI.WebControls.LinkButton LinkBest;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitSalesPromotion;
        protected global::System.Web.UI.WebControls.LinkButton LinkSalesPromotion;
        protected global::DradeZo.Framework.Controls.ExtendedGridView GdvProductList;
        protected global::System.Web.UI.WebControls.HiddenField HdnListType;
        protected global::System.Web.UI.WebControls.HiddenField HdnStatus;
        protected global::System.Web.UI.WebControls.HiddenField HdnSearch;
        protected global::System.Web.UI.WebControls.HiddenField HdnKeyword;
        protected global::System.Web.UI.WebControls.HiddenField HdnProductType;
        protected global::System.Web.UI.WebControls.HiddenField HdnProductStatus;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsProductList;
        protected global::System.Web.UI.WebControls.Button BtnStartSale;
        protected global::System.Web.UI.WebControls.Button BtnSetHot;
        protected global::System.Web.UI.WebControls.Button BtnSetBest;
        protected global::System.Web.UI.WebControls.Button BtnSetNew;
        protected global::System.Web.UI.WebControls.Button BtnDelete;
        protected global::System.Web.UI.WebControls.Button BtnBatchMove;
        protected global::System.Web.UI.WebControls.Button BtnExportExcel;
        protected global::System.Web.UI.WebControls.Button BtnExportCSV;
        protected global::System.Web.UI.WebControls.Button BtnStopSale;
        protected global::System.Web.UI.WebControls.Button BtnStopHot;
        protected global::System.Web.UI.WebControls.Button BtnStopBest;
        protected global::System.Web.UI.WebControls.Button BtnStopNew;
        protected global::System.Web.UI.WebControls.Button BtnBatchSet;
        protected global::System.Web.UI.WebControls.Button BtnAddToSpecial;
        protected global::System.Web.UI.WebControls.Button BtnAddToNode;
        protected global::System.Web.UI.WebControls.DropDownList DropSearchField;
        protected global::System.Web.UI.WebControls.TextBox TxtKeyword;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
    }
}
