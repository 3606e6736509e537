namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class DeliverTypeManage
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.Framework.Controls.ExtendedGridView ExtendedGridView1;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsDeliverType;
    }
}
