namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProfitGuide
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
