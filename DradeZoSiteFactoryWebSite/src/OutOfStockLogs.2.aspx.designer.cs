namespace DradeZo.SiteFactory.WebSite
{
	public partial class OutOfStockLogs
	{
		protected global::System.Web.UI.WebControls.Localize Localize7;
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;
		protected global::System.Web.UI.WebControls.Localize Localize1;
		protected global::System.Web.UI.WebControls.HyperLink HyperLinkProductName;
		protected global::System.Web.UI.WebControls.Localize Localize2;
		protected global::System.Web.UI.WebControls.Localize Localize3;
		protected global::System.Web.UI.WebControls.TextBox TxtEmail;
		protected global::System.Web.UI.WebControls.RequiredFieldValidator reqEmail;
		protected global::System.Web.UI.WebControls.RegularExpressionValidator RegEmail;
		protected global::System.Web.UI.WebControls.Localize Localize4;
		protected global::System.Web.UI.WebControls.TextBox TxtMobile;
		protected global::System.Web.UI.WebControls.RegularExpressionValidator RegMobile;
		protected global::System.Web.UI.WebControls.Localize Localize5;
		protected global::System.Web.UI.WebControls.TextBox txtNum;
		protected global::System.Web.UI.WebControls.RangeValidator rangNum;
		protected global::System.Web.UI.WebControls.Localize Localize6;
		protected global::System.Web.UI.WebControls.TextBox TxtValidateCode;
		protected global::DradeZo.Framework.Controls.ValidateCode VcodeLogin;
		protected global::System.Web.UI.WebControls.Button btnOutOfStockLog;
	}
}
