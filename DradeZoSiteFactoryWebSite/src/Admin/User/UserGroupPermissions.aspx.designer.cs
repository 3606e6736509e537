namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public partial class UserGroupPermissions
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.Label LblGroupName;
        protected global::System.Web.UI.WebControls.Label LblGropType;
        protected global::System.Web.UI.WebControls.Label LblDescription;
        protected global::DradeZo.SiteFactory.WebSite.Controls.UserPermissionModify UserPermissionModify;
        protected global::System.Web.UI.WebControls.Repeater RptModelList;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsModelList;
        protected global::System.Web.UI.WebControls.Repeater RptModelList2;
        protected global::DradeZo.SiteFactory.WebSite.Controls.UserIndividuation UserIndividuation;
        protected global::System.Web.UI.WebControls.Button BtnSubmit;
        protected global::System.Web.UI.WebControls.Button BtnCancel;
        protected global::System.Web.UI.WebControls.HiddenField HdnGroupName;
        protected global::System.Web.UI.WebControls.HiddenField HdnAction;
        protected global::System.Web.UI.WebControls.HiddenField HdnGroupId;
    }
}
