namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public partial class WorkCategoryGuide
    {
        protected global::DradeZo.Framework.Controls.XLoadTree XLoadNodeTree;
    }
}
