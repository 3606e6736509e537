namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductPicker
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
