namespace DradeZo.SiteFactory.WebSite.User.Accessories
{
    public partial class SourceList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::DradeZo.SiteFactory.WebSite.Controls.SourceListControl SourceList1;
    }
}
