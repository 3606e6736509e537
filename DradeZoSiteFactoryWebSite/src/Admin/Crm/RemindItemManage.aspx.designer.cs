namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class RemindItemManage
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitAll;
        protected global::System.Web.UI.WebControls.LinkButton LinkAll;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitUnFinish;
        protected global::System.Web.UI.WebControls.LinkButton LinkUnFinish;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitFinish;
        protected global::System.Web.UI.WebControls.LinkButton LinkFinish;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvRemind;
        protected global::System.Web.UI.WebControls.ObjectDataSource odsRmind;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnDelete;
    }
}
