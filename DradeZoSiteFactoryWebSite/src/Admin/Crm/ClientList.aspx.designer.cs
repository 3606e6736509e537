namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ClientList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox TxtKeyWord;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvClientList;
        protected global::System.Web.UI.WebControls.HiddenField hdnType;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsClientList;
    }
}
