namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ContacterManage
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitAllContacter;

        protected global::System.Web.UI.WebControls.LinkButton LinkAll;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitMainConteacter;

        protected global::System.Web.UI.WebControls.LinkButton LinkMain;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitOtherConteacter;

        protected global::System.Web.UI.WebControls.LinkButton LinkOther;

        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvContacter;

        protected global::System.Web.UI.WebControls.HiddenField HdnType;

        protected global::System.Web.UI.WebControls.ObjectDataSource OdsContacter;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnDelete;
    }
}
