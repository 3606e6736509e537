namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class TeacherClassSubject
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.WebControls.Repeater RptClass;

        protected global::System.Web.UI.WebControls.Button BtnSaveteacherclass;

        protected global::System.Web.UI.WebControls.Label lblSucMsg;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl erromsg;

        protected global::System.Web.UI.WebControls.ObjectDataSource OdsClass;

        protected global::System.Web.UI.WebControls.ObjectDataSource OdsSubject;

        protected global::System.Web.UI.WebControls.ObjectDataSource OdsTeacher;
    }
}
