namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ClientBatchMove
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.ListBox LstClient;
        protected global::System.Web.UI.WebControls.ListBox LstAdmin;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrAdmin;
        protected global::System.Web.UI.WebControls.HiddenField HdnClientIDList;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton EBtnBatchMove;
    }
}
