namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public partial class WorkCategoryTreeXml
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
