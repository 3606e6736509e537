namespace DradeZo.SiteFactory.WebSite.Analytics
{
    public partial class ShowOnline
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvOnLine;

        protected global::System.Web.UI.WebControls.ObjectDataSource ObjOnline;

        protected global::System.Web.UI.WebControls.Localize Localize1;

        protected global::System.Web.UI.WebControls.Localize Localize2;

        protected global::System.Web.UI.WebControls.Localize Localize3;
    }
}
