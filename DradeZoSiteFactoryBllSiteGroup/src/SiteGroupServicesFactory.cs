/*
 * Returns a new SiteGroupServices on each call, typed as ISiteGroupServices.
 */
namespace DradeZo.SiteFactory.Bll.SiteGroup
{
    public static class SiteGroupServicesFactory
    {
        public static ISiteGroupServices GetSiteGroupServices()
        {
            return new SiteGroupServices();
        }
    }
}
