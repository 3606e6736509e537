namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class Teacher
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected global::System.Web.UI.WebControls.Label lblSchoolName;

        protected global::System.Web.UI.WebControls.TextBox TxtTeacherName;
    }
}
