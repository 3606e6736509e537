namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductModelManageGuide
    {
        protected global::System.Web.UI.WebControls.Repeater RptProductModelList;
    }
}
