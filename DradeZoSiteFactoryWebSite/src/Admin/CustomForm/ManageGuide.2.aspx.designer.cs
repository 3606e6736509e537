namespace DradeZo.SiteFactory.WebSite.Admin.CustomForm
{
    public partial class ManageGuide
    {
        protected global::System.Web.UI.HtmlControls.HtmlAnchor EahModelAdd;

        protected global::System.Web.UI.HtmlControls.HtmlAnchor EahModelManage;

        protected global::System.Web.UI.WebControls.Repeater RptModelList;
    }
}
