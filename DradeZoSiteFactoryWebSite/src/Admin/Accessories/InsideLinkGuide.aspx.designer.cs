namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
    public partial class InsideLinkGuide
    {
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedAnchor EahInsideLinkAdd;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedAnchor EahInsideLinkManage;
    }
}
