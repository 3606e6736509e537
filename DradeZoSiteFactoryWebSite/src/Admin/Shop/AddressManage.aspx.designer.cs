namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class AddressManage
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvAddress;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsAddress;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnDelete;
    }
}
