namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductModelList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DataList DlstProductModel;
    }
}
