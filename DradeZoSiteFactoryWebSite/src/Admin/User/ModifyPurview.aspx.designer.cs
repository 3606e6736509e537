namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public partial class ModifyPurview
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected System.Web.UI.WebControls.Label LblTitle;
        protected System.Web.UI.WebControls.Label LblUserName;
        protected System.Web.UI.WebControls.Label LblGroupName;
        protected System.Web.UI.WebControls.RadioButtonList RadlIsInheritGroupRole;
        protected System.Web.UI.WebControls.Panel PnlPermission;
        protected DradeZo.SiteFactory.WebSite.Controls.UserPermissionModify UserPermissionModify;
        protected System.Web.UI.WebControls.Repeater RptModelList;
        protected System.Web.UI.WebControls.ObjectDataSource OdsModelList;
        protected System.Web.UI.WebControls.Repeater RptModelList2;
        protected DradeZo.SiteFactory.WebSite.Controls.UserIndividuation UserIndividuation;
        protected System.Web.UI.WebControls.Button BtnSubmit;
        protected System.Web.UI.WebControls.HiddenField HdnUsersId;
    }
}
