namespace DradeZo.SiteFactory.WebSite.Admin.Contents
{
    public partial class WorkFlowsGuide
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor EahWorkFlowsManage;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor EahWorkFlowsAdd;

        protected global::System.Web.UI.WebControls.Repeater RptWorkFlowsList;
    }
}
