namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public partial class ValidLog
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitAll;
        protected global::System.Web.UI.WebControls.LinkButton LinkAll;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitAdd;
        protected global::System.Web.UI.WebControls.LinkButton LinkAdd;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitDeduct;
        protected global::System.Web.UI.WebControls.LinkButton LinkDeduct;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvUserValid;
        protected global::System.Web.UI.WebControls.HiddenField HdnSearchType;
        protected global::System.Web.UI.WebControls.HiddenField HdnField;
        protected global::System.Web.UI.WebControls.HiddenField HdnKeyword;
        protected global::System.Web.UI.WebControls.HiddenField HdnType;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsUserValid;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlDatepartType;
        protected global::System.Web.UI.WebControls.Button BtnDelete;
    }
}
