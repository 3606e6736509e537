namespace DradeZo.SiteFactory.WebSite.Admin
{
    public partial class GuideMaster
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm formGuide;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder CphTitle;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder CphSubMenu;
    }
}
