namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class Profit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
