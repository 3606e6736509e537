namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductHtml
    {
        protected global::System.Web.UI.ScriptManager ScriptManageContent;
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral EliteContentList;
        protected global::System.Web.UI.WebControls.LinkButton LinkContentList;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral EliteCreated;
        protected global::System.Web.UI.WebControls.LinkButton LinkDraft;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral EliteUnCreated;
        protected global::System.Web.UI.WebControls.LinkButton LinkPending;
        protected global::System.Web.UI.WebControls.DropDownList DrpSearchType;
        protected global::System.Web.UI.WebControls.TextBox TxtSearchKeyword;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
        protected global::System.Web.UI.WebControls.DropDownList DropRescentQuery;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvContents;
        protected global::System.Web.UI.WebControls.HiddenField HdnCreated;
        protected global::System.Web.UI.WebControls.HiddenField HdnListType;
        protected global::System.Web.UI.WebControls.HiddenField HdnSearchType;
        protected global::System.Web.UI.WebControls.HiddenField HdnSearchKeyword;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsContents;
        protected global::System.Web.UI.WebControls.Button BtnCreateAll;
        protected global::System.Web.UI.WebControls.Button BtnCreate;
        protected global::System.Web.UI.WebControls.Button BtnDelete;
    }
}
