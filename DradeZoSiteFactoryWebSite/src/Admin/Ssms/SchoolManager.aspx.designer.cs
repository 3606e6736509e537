namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class SchoolManager
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvSchoolManager;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsSchool;
        protected global::System.Web.UI.WebControls.Button btnAdd;
        protected global::System.Web.UI.WebControls.Button BtnSaveSort;
        protected global::AjaxControlToolkit.TabContainer Tabs;
        protected global::AjaxControlToolkit.TabPanel TabPanel;
    }
}
