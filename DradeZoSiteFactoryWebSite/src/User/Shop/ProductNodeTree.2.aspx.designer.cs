namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public partial class ProductNodeTree
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::DradeZo.Framework.Controls.XLoadTree XLoadNodeTree;
    }
}
