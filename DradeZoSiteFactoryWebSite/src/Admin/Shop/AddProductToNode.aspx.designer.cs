namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class AddProductToNode
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.TextBox TxtGeneralId;
        protected global::System.Web.UI.WebControls.ListBox LstNode;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator ValrLstNode;
        protected global::System.Web.UI.WebControls.Button EBtnBacthSet;
        protected global::System.Web.UI.WebControls.HiddenField HdnIds;
    }
}
