namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class AgentList
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::DradeZo.SiteFactory.WebSite.Controls.AgentList AgentaList1;
    }
}
