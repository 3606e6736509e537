namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CategorySalesVolumnGuide
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
