namespace DradeZo.SiteFactory.WebSite.User.Contents
{
    public partial class CommentModify
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label LblCommentTitle;

        protected global::System.Web.UI.WebControls.Label LblUserInfo;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trUser;

        protected global::System.Web.UI.WebControls.Localize Localize1;

        protected global::System.Web.UI.WebControls.Label LblUserName;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow trEmail;

        protected global::System.Web.UI.WebControls.Localize Localize2;

        protected global::System.Web.UI.WebControls.TextBox TxtEmail;

        protected global::System.Web.UI.WebControls.Localize Localize3;

        protected global::System.Web.UI.WebControls.TextBox TxtCommentTitle;

        protected global::System.Web.UI.WebControls.Localize Localize4;

        protected global::System.Web.UI.WebControls.TextBox TxtCommentContent;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrCommentContent;

        protected global::System.Web.UI.WebControls.Localize Localize5;

        protected global::DradeZo.SiteFactory.WebSite.Controls.ScoreControl ScoreControl;

        protected global::System.Web.UI.WebControls.Localize Localize6;

        protected global::System.Web.UI.WebControls.Localize Localize7;

        protected global::System.Web.UI.WebControls.Localize Localize9;

        protected global::System.Web.UI.WebControls.CheckBox ChkReplyIsPrivate;

        protected global::System.Web.UI.WebControls.Button BtnSubmit;

        protected global::System.Web.UI.WebControls.Button BtnReset;
    }
}
