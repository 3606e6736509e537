namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class TeacherManager
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvTeacherManager;

        protected global::System.Web.UI.WebControls.ObjectDataSource OdsTeacher;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton EBtnBatchDelete;

        protected global::System.Web.UI.WebControls.Button btnAddTeacher;
    }
}
