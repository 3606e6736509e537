namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductModelManage
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvModel;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsModel;
    }
}
