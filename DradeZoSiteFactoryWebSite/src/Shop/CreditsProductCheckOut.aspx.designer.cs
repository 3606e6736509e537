namespace DradeZo.SiteFactory.WebSite.Shop
{
	public partial class CreditsProductCheckOut
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;

		protected global::System.Web.UI.ScriptManager SmgePayment;

		protected global::DradeZo.SiteFactory.WebSite.Controls.Shop.AddressPickerAjax AddressPicker1;

		protected global::System.Web.UI.UpdatePanel UpnlOrderOption;

		protected global::System.Web.UI.WebControls.Repeater RepModel;

		protected global::System.Web.UI.WebControls.Button btnSubmitOrder;

		protected global::System.Web.UI.WebControls.HiddenField HdnIDList;

		protected global::System.Web.UI.WebControls.HiddenField HdnQuantityList;
	}
}
