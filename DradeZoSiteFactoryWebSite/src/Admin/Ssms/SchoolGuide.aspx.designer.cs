namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class SchoolGuide
    {
        protected global::DradeZo.Framework.Controls.XLoadTree XLoadNodeTree;
    }
}
