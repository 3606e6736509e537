namespace DradeZo.SiteFactory.WebSite.Admin
{
    public partial class AdminMasterPage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder CphNavigation;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder CphContent;
    }
}
