namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class SaleroomGuide
    {
        protected global::System.Web.UI.WebControls.DropDownList DropYear;
        protected global::System.Web.UI.WebControls.DropDownList DropMonth;
        protected global::System.Web.UI.WebControls.DropDownList DropYear2;
    }
}
