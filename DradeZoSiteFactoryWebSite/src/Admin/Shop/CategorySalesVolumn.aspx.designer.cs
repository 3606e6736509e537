namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CategorySalesVolumn
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
