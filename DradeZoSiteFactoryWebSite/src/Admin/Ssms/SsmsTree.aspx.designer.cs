namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class SsmsTree
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::DradeZo.Framework.Controls.XLoadTree XLoadNodeTree;
    }
}
