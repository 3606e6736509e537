namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CategorySaleroomGuide
    {
        protected System.Web.UI.WebControls.DropDownList DropYear;
        protected System.Web.UI.WebControls.DropDownList DropMonth;
    }
}
