namespace DradeZo.SiteFactory.WebSite.User.Crm
{
    public partial class MyQuestions
    {
        protected global::DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;

        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::DradeZo.SiteFactory.WebSite.Controls.ServiceCenterInfomation ServiceCenterInfomation1;

        protected global::System.Web.UI.WebControls.LinkButton LBtnIsReply;

        protected global::System.Web.UI.WebControls.LinkButton LBtnIsSolved;

        protected global::System.Web.UI.WebControls.LinkButton LBtnAll;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblAdminReplyCount;

        protected global::System.Web.UI.WebControls.HiddenField HdnSearchType;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvMyQuestions;

        protected global::System.Web.UI.WebControls.HiddenField HdnUserName;

        protected global::System.Web.UI.WebControls.ObjectDataSource OdsMyQuestions;

        protected global::System.Web.UI.WebControls.Localize Localize1;

        protected global::System.Web.UI.WebControls.TextBox TxtSearchContent;

        protected global::System.Web.UI.WebControls.Button BtnSubmit;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrSearchContent;
    }
}
