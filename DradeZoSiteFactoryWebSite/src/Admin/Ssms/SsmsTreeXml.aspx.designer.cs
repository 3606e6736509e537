namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class SsmsTreeXml
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
