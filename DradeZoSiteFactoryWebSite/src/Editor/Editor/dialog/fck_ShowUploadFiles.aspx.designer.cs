namespace DradeZo.SiteFactory.WebSite.Editor.Editor.dialog
{
    public partial class fck_ShowUploadFiles
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral ElShowType;
        protected global::System.Web.UI.WebControls.Literal Literal10;
        protected global::System.Web.UI.WebControls.TextBox TxtSearchKeyword;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
        protected global::System.Web.UI.WebControls.Repeater RptFiles;
        protected global::DradeZo.Framework.Controls.AspNetPager Pager;
    }
}
