namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
	public partial class ProductShow
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;

		protected global::System.Web.UI.WebControls.DropDownList DropSearchField;

		protected global::System.Web.UI.WebControls.TextBox TxtKeyword;

		protected global::System.Web.UI.WebControls.Button Button1;

		protected global::DradeZo.Framework.Controls.ExtendedGridView GdvProductList;

		protected global::System.Web.UI.WebControls.ObjectDataSource OdsProductList;

		protected global::System.Web.UI.WebControls.HiddenField HdnSearch;

		protected global::System.Web.UI.WebControls.HiddenField HdnKeyword;

		protected global::System.Web.UI.WebControls.HiddenField HdnProductType;
	}
}
