namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class SaleCountGuide
    {
        protected global::System.Web.UI.HtmlControls.HtmlSelect Select1;
        protected global::System.Web.UI.HtmlControls.HtmlSelect Select2;
    }
}
