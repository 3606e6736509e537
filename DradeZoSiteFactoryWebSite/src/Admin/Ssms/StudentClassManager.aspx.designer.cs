namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
	public partial class StudentClassManager
	{
		protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

		protected global::System.Web.UI.ScriptManager ScriptManager1;

		protected global::DradeZo.Framework.Controls.ExtendedGridView EgvClassManager;

		protected global::System.Web.UI.WebControls.ObjectDataSource OdsClass;

		protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton EBtnBatchDelete;

		protected global::System.Web.UI.WebControls.Button btnAdd;

		protected global::System.Web.UI.WebControls.Button BtnSaveSort;

		protected global::AjaxControlToolkit.TabContainer Tabs;

		protected global::AjaxControlToolkit.TabPanel TabPanel;
	}
}
