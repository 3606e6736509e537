namespace DradeZo.SiteFactory.WebSite.Admin.Contents
{
    public partial class ContentList
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList dropNode;
        protected global::System.Web.UI.WebControls.TextBox TxtKeyword;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::DradeZo.Framework.Controls.ExtendedGridView gdvCommList;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsCommonList;
        protected global::System.Web.UI.WebControls.HiddenField HdnNodeId;
        protected global::System.Web.UI.WebControls.HiddenField HdnSearchKeyword;
    }
}
