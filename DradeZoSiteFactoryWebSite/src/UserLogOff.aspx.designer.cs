namespace DradeZo.SiteFactory.WebSite
{
    public partial class LogOff
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
