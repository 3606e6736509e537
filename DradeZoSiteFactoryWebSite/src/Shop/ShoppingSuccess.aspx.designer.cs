namespace DradeZo.SiteFactory.WebSite.Shop
{
    public partial class ShoppingSuccess
    {
        protected global::System.Web.UI.WebControls.Localize Localize7;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Localize Localize2;
        protected global::System.Web.UI.WebControls.Localize Localize3;
        protected global::System.Web.UI.WebControls.Label LblOrderNum;
        protected global::System.Web.UI.WebControls.Localize Localize4;
        protected global::System.Web.UI.WebControls.Localize Localize5;
        protected global::System.Web.UI.WebControls.Label LblTotolMoney;
        protected global::System.Web.UI.WebControls.Localize Localize6;
        protected global::System.Web.UI.WebControls.PlaceHolder PlhCoupon;
        protected global::System.Web.UI.WebControls.Localize Localize14;
        protected global::System.Web.UI.WebControls.TextBox TxtCouponNum;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator ValrCoupon;
        protected global::System.Web.UI.WebControls.Label LblUseCouponMsg;
        protected global::System.Web.UI.WebControls.LinkButton LbtnCancelCoupon;
        protected global::System.Web.UI.WebControls.HiddenField HdnCouponID;
        protected global::System.Web.UI.WebControls.HiddenField HdnCouponNum;
        protected global::System.Web.UI.WebControls.Button BtnCoupon;
        protected global::System.Web.UI.WebControls.Button BtnReturn;
        protected global::System.Web.UI.WebControls.Button BtnPayByOnline;
        protected global::System.Web.UI.WebControls.Button BtnPayByBalance;
        protected global::System.Web.UI.WebControls.Button BtnShowOrder;
        protected global::System.Web.UI.WebControls.Button BtnGotoUserCenter;
        protected global::System.Web.UI.WebControls.HiddenField HdnContacterName;
        protected global::System.Web.UI.WebControls.HiddenField HdnOrderNum;
    }
}
