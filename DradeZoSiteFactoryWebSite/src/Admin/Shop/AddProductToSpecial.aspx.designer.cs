namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class AddProductToSpecial
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.TextBox TxtGeneralId;
        protected global::System.Web.UI.WebControls.ListBox LstSpecial;
        protected global::System.Web.UI.WebControls.Button EBtnBacthSet;
        protected global::System.Web.UI.WebControls.Button BtnCancel;
    }
}
