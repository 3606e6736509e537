namespace DradeZo.SiteFactory.WebSite.AnalyticsUI
{
    public partial class StatOnline
    {
        protected global::System.Web.UI.WebControls.Localize Localize1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
