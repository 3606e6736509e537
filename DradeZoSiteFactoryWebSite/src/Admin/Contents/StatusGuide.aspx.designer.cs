namespace DradeZo.SiteFactory.WebSite.Admin.Contents
{
    public partial class StatusGuide
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor EahStatusManage;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor EahStatusAdd;
    }
}
