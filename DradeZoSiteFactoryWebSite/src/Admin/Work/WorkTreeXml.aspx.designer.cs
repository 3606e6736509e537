namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public partial class WorkTreeXml
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
