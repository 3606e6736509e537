namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
	public partial class ProductTreeXml
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;
	}
}
