namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class TeacherClassSubjectManager
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvSubjects;

        protected global::System.Web.UI.WebControls.HiddenField hdnteacherId;

        protected global::System.Web.UI.WebControls.ObjectDataSource OdsSubjects;
    }
}
