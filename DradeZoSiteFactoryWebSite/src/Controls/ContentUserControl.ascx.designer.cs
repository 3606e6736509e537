namespace DradeZo.SiteFactory.WebSite.Controls
{
    public partial class ContentUserControl
    {
        protected global::DradeZo.SiteFactory.ExtendedControls.FieldControl Field;
    }
}
