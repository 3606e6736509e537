namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class GradeManager
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvGradeManager;

        protected global::System.Web.UI.WebControls.ObjectDataSource OdsGrade;
    }
}
