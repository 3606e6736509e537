namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public partial class WorkGuide
    {
        protected global::DradeZo.Framework.Controls.XLoadTree XLoadNodeTree;
    }
}
