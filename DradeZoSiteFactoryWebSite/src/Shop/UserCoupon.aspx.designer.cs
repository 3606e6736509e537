namespace DradeZo.SiteFactory.WebSite.Shop
{
    public partial class UserCoupon
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Localize Localize14;

        protected global::System.Web.UI.WebControls.TextBox TxtCouponNum;

        protected global::System.Web.UI.WebControls.Button BtnCoupon;

        protected global::System.Web.UI.WebControls.Label LblUseCouponMsg;
    }
}
