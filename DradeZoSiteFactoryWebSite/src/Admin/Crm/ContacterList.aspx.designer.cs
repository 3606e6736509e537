namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ContacterList
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TextBox TxtKeyWord;

        protected global::System.Web.UI.WebControls.Button BtnSearch;

        protected global::DradeZo.Framework.Controls.ExtendedGridView ExtendedGridView1;

        protected global::System.Web.UI.WebControls.HiddenField hdnType;

        protected global::System.Web.UI.WebControls.ObjectDataSource OdsContacter;
    }
}
