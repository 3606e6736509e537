namespace DradeZo.WebSite.CommentUI
{
    public partial class CommentRestore
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label LblTitle;
        protected global::System.Web.UI.WebControls.Label LblUserFace;
        protected global::System.Web.UI.WebControls.Label LblUserName;
        protected global::System.Web.UI.WebControls.Label LblPassedItems;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell UserExp;
        protected global::System.Web.UI.WebControls.Label LblUserExp;
        protected global::System.Web.UI.WebControls.Label LblUserRegTime;
        protected global::System.Web.UI.WebControls.Label LblMessage;
        protected global::System.Web.UI.WebControls.Label LblUserShow;
        protected global::System.Web.UI.WebControls.Label LblEmail;
        protected global::System.Web.UI.WebControls.Label LblContent;
        protected global::System.Web.UI.WebControls.Label LblUpdateDateTime;
        protected global::System.Web.UI.WebControls.Label LblCommentTitle;
        protected global::System.Web.UI.WebControls.TextBox TxtCommentTitle;
        protected global::DradeZo.Controls.RequiredFieldValidator ValrCommentTitle;
        protected global::System.Web.UI.WebControls.TextBox TxtCommentRestore;
        protected global::DradeZo.Controls.RequiredFieldValidator ValrCommentRestore;
        protected global::System.Web.UI.WebControls.CheckBox ChkReplyIsPrivate;
        protected global::System.Web.UI.WebControls.Button BtnSubmit;
        protected global::System.Web.UI.WebControls.Button BtnReset;
    }
}
