namespace DradeZo.SiteFactory.WebSite.Shop
{
    public partial class ShowSearch
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Repeater RptProductList;

        protected global::System.Web.UI.WebControls.Label LblMsg;

        protected global::DradeZo.Framework.Controls.AspNetPager Pager;
    }
}
