namespace DradeZo.SiteFactory.WebSite.Shop
{
	public partial class PackageShoppingCart
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;
	}
}
