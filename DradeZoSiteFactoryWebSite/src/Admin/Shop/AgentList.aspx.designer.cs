namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class AgentList
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form2;
        protected DradeZo.SiteFactory.WebSite.Controls.AgentList AgentaList1;
    }
}
