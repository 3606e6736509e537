namespace DradeZo.SiteFactory.WebSite.Shop
{
    public partial class PayOnlineStep
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Localize Localize1;
        protected global::System.Web.UI.WebControls.Localize Localize2;
    }
}
