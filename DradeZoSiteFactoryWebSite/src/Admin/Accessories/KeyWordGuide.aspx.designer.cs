namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
    public partial class KeyWordGuide
    {
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedAnchor EahKeyWordAdd;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedAnchor EahKeyWordManage;
    }
}
