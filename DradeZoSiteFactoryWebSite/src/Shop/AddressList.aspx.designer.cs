namespace DradeZo.SiteFactory.WebSite.Shop
{
    public partial class AddressList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::DradeZo.SiteFactory.WebSite.Controls.AddressList AddressList1;
    }
}
