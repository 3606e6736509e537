namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class GradeUpgradeList
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected global::System.Web.UI.WebControls.Repeater RptGrade;

        protected global::System.Web.UI.WebControls.ObjectDataSource OdsGrade;
    }
}
