namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class TrademarkManage
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvTrademark;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsTrademark;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnDelete;
    }
}
