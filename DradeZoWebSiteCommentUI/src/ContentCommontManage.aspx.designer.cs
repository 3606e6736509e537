namespace DradeZo.WebSite.CommentUI
{
    public partial class ContentCommontManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.LinkButton LbtnAllComment;
        protected global::System.Web.UI.WebControls.LinkButton LbtnAuditedComment;
        protected global::System.Web.UI.WebControls.LinkButton LbtnUNAuditedComment;
        protected global::System.Web.UI.WebControls.Label LblTitle;
        protected global::System.Web.UI.WebControls.Repeater RptCommentList;
        protected global::DradeZo.Controls.AspNetPager Pager;
        protected global::System.Web.UI.WebControls.HiddenField HdnListType;
    }
}
