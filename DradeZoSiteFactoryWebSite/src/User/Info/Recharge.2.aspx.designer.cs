namespace DradeZo.SiteFactory.WebSite.User.Info
{
    public partial class Recharge
    {
        protected global::DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;

        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Localize Localize1;

        protected global::DradeZo.SiteFactory.WebSite.Controls.ShowUserInfo showUserInfo;

        protected global::System.Web.UI.WebControls.Localize Localize2;

        protected global::System.Web.UI.WebControls.TextBox TxtCardNum;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrCardNum;

        protected global::System.Web.UI.WebControls.Localize Localize3;

        protected global::System.Web.UI.WebControls.TextBox TxtPassword;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrPwd;

        protected global::System.Web.UI.WebControls.Button BtnSave;
    }
}
