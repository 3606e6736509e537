namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ChoicesetGuide
    {
        protected System.Web.UI.WebControls.Repeater RptMenu;
    }
}
