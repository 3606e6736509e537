namespace DradeZo.SiteFactory.WebSite.Shop
{
    public partial class Alipay_UserLogin
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
