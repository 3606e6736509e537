namespace DradeZo.SiteFactory.WebSite.User.Accessories
{
    public partial class ShowUploadFiles
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Repeater RptFiles;

        protected global::DradeZo.Framework.Controls.AspNetPager Pager;
    }
}
