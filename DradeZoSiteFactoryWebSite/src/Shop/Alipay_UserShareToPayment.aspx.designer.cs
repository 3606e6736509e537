namespace DradeZo.SiteFactory.WebSite.Shop
{
    public partial class Alipay_UserShareToPayment
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
