namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ClientAnnalManage
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvClientAnnal;
        protected global::System.Web.UI.WebControls.ObjectDataSource odsClientAnnal;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnDelete;
    }
}
