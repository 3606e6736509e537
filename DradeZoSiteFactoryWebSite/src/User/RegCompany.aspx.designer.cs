namespace DradeZo.SiteFactory.WebSite.User
{
    public partial class RegCompany
    {
        protected global::DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;

        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label LblTitle;

        protected global::System.Web.UI.WebControls.Localize Localize1;

        protected global::System.Web.UI.WebControls.TextBox TxtCompanyName;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrCompanyName;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator ValeCompanyName;

        protected global::System.Web.UI.WebControls.Button BtnSubmit;
    }
}
