namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
	public partial class StudentImport
	{
		protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

		protected global::System.Web.UI.ScriptManager ScriptManager1;

		protected global::System.Web.UI.WebControls.Wizard WzdStudentImport;

		protected global::System.Web.UI.WebControls.WizardStep WizardStep1;

		protected global::System.Web.UI.WebControls.FileUpload UpExcellFile;

		protected global::System.Web.UI.WebControls.WizardStep WizardStep2;

		protected global::System.Web.UI.WebControls.Repeater RepeaterExcelFields;
	}
}
