namespace DradeZo.SiteFactory.WebSite.Shop
{
    public partial class PayOnlineUI
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.WebControls.Localize Localize10;
        protected global::System.Web.UI.WebControls.PlaceHolder form1;
        protected global::System.Web.UI.WebControls.Localize Localize1;
        protected global::System.Web.UI.WebControls.Localize Localize2;
        protected global::System.Web.UI.WebControls.Localize Localize3;
        protected global::System.Web.UI.WebControls.Label LblPayPlatform;
        protected global::System.Web.UI.WebControls.Localize Localize4;
        protected global::System.Web.UI.WebControls.Label LblOid;
        protected global::System.Web.UI.WebControls.Localize Localize5;
        protected global::System.Web.UI.WebControls.Label LblPayMoney;
        protected global::System.Web.UI.WebControls.Localize Localize6;
        protected global::System.Web.UI.WebControls.Label LblRate;
        protected global::System.Web.UI.WebControls.Localize Localize7;
        protected global::System.Web.UI.WebControls.Label LblvMoney;
        protected global::System.Web.UI.WebControls.PlaceHolder PlhCoupon;
        protected global::System.Web.UI.WebControls.Localize Localize8;
        protected global::System.Web.UI.WebControls.Label LblPayPlatformName;
        protected global::System.Web.UI.WebControls.Localize Localize9;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblHiddenValue;
    }
}
