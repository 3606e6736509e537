namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CategorySaleroomGuide
    {
        protected global::System.Web.UI.WebControls.DropDownList DropYear;
        protected global::System.Web.UI.WebControls.DropDownList DropMonth;
    }
}
