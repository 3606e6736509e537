namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public partial class WorkCategoryManage
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected global::System.Web.UI.WebControls.HyperLink HypCategory;
    }
}
