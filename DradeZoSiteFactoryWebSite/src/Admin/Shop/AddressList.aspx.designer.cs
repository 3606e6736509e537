namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class AddressList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvAddress;
    }
}
