namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class SsmsGuide
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm formGuide;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder CphTitle;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder CphSubMenu;
        protected global::System.Web.UI.WebControls.HiddenField hdfs;
        protected global::System.Web.UI.WebControls.HiddenField hdftext;
        protected global::System.Web.UI.WebControls.TreeView TreeView1;
    }
}
