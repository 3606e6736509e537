using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    public partial class PayOnlineStep : DynamicPage
    {
    }
}
