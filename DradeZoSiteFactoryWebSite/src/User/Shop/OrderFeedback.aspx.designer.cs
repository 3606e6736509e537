namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public partial class OrderFeedbackWeb
    {
        protected global::DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal LtrTitle;
        protected global::System.Web.UI.WebControls.Localize Localize1;
        protected global::System.Web.UI.WebControls.Label LblUserName;
        protected global::System.Web.UI.WebControls.Localize Localize11;
        protected global::System.Web.UI.WebControls.Label LblWriteTime;
        protected global::System.Web.UI.WebControls.Localize Localize111;
        protected global::System.Web.UI.WebControls.TextBox TxtContent;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValfContent;
        protected global::System.Web.UI.WebControls.Button BtnSubmit;
        protected global::System.Web.UI.WebControls.Button BtnCancel;
    }
}
