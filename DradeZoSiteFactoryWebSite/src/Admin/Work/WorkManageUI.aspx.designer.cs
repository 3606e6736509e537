namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public partial class WorkManageUI
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral EliteContentList;
        protected global::System.Web.UI.WebControls.LinkButton LinkContentList;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral EliteDraft;
        protected global::System.Web.UI.WebControls.LinkButton LinkDraft;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral ElitePending;
        protected global::System.Web.UI.WebControls.LinkButton LinkPending;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral EliteAudited;
        protected global::System.Web.UI.WebControls.LinkButton LinkAudited;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral EliteTuigao;
        protected global::System.Web.UI.WebControls.LinkButton LinkTuigao;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral EliteRecycle;
        protected global::System.Web.UI.WebControls.LinkButton LinkRecycle;
        protected global::System.Web.UI.WebControls.DropDownList DropRescentQuery;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvContent;
        protected global::System.Web.UI.WebControls.HiddenField HdnListType;
        protected global::System.Web.UI.WebControls.HiddenField HdnStatus;
        protected global::System.Web.UI.WebControls.HiddenField HdnSearchType;
        protected global::System.Web.UI.WebControls.HiddenField HdnSearchKeyword;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsContents;
        protected global::System.Web.UI.WebControls.Button EBtnBatchDelete;
        protected global::System.Web.UI.WebControls.Button EBtnPass;
        protected global::System.Web.UI.WebControls.Button EBtnCancelPass;
        protected global::System.Web.UI.WebControls.DropDownList DrpSearchType;
        protected global::System.Web.UI.WebControls.TextBox TxtSearchKeyword;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
    }
}
