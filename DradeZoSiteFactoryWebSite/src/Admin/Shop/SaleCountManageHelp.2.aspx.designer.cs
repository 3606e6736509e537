namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class SaleCountManageHelp
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
