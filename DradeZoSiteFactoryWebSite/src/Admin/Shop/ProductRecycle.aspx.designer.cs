namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductRecycle
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.DropDownList DrpSearchType;
        protected global::System.Web.UI.WebControls.TextBox TxtSearchKeyword;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
        protected global::System.Web.UI.WebControls.DropDownList DropRescentQuery;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvContentRecycle;
        protected global::System.Web.UI.WebControls.HiddenField HdnListType;
        protected global::System.Web.UI.WebControls.HiddenField HdnStatus;
        protected global::System.Web.UI.WebControls.HiddenField HdnSearchType;
        protected global::System.Web.UI.WebControls.HiddenField HdnSearchKeyword;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsContents;
        protected global::System.Web.UI.WebControls.Button EBtnDelete;
        protected global::System.Web.UI.WebControls.Button EBtnRestore;
    }
}
