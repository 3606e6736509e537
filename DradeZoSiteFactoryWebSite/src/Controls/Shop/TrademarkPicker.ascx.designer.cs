using DradeZo.SiteFactory.Web;

namespace DradeZo.SiteFactory.WebSite.Controls.Shop
{
    public partial class TrademarkPicker
    {
        protected global::System.Web.UI.WebControls.DropDownList DropTrademark;

        protected FloatingDialog FDAddTrademark;

        protected global::System.Web.UI.WebControls.HiddenField HdnCurrentTradeName;
    }
}
