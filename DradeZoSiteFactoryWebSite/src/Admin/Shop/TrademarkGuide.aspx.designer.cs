namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class TrademarkGuide
    {
        protected global::System.Web.UI.WebControls.Repeater RptTrademarkTypeList;
    }
}
