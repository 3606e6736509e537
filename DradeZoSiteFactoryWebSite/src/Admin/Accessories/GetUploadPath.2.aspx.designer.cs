namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
    public partial class GetUploadPath
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
