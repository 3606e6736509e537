namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public partial class ProductManage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow Tab;

        protected global::System.Web.UI.WebControls.Localize Localize2;

        protected global::System.Web.UI.WebControls.Label LblNavigation;

        protected global::System.Web.UI.WebControls.Localize Localize1;

        protected global::System.Web.UI.WebControls.Literal Literal1;

        protected global::System.Web.UI.WebControls.Literal Literal2;

        protected global::System.Web.UI.WebControls.HiddenField HdnTabId;

        protected global::DradeZo.Framework.Controls.ExtendedGridView GdvProductList;

        protected global::System.Web.UI.WebControls.HiddenField HdnType;

        protected global::System.Web.UI.WebControls.ObjectDataSource OdsProductList;

        protected global::System.Web.UI.WebControls.Localize Localize12;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnDelete;

        protected global::System.Web.UI.WebControls.Localize Localize3;

        protected global::System.Web.UI.WebControls.Localize Localize4;

        protected global::System.Web.UI.WebControls.Localize Localize5;

        protected global::System.Web.UI.WebControls.Localize Localize6;

        protected global::System.Web.UI.WebControls.Localize Localize7;

        protected global::System.Web.UI.WebControls.Localize Localize8;

        protected global::System.Web.UI.WebControls.Localize Localize9;

        protected global::System.Web.UI.WebControls.Localize Localize10;

        protected global::System.Web.UI.WebControls.Localize Localize11;
    }
}
