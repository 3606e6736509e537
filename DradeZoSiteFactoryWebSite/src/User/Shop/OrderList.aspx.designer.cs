namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public partial class OrderList
    {
        protected global::DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal Literal1;
        protected global::System.Web.UI.WebControls.Literal Literal2;
        protected global::System.Web.UI.WebControls.Literal Literal3;
        protected global::System.Web.UI.WebControls.Literal Literal4;
        protected global::System.Web.UI.WebControls.Literal Literal5;
        protected global::System.Web.UI.WebControls.Literal Literal6;
        protected global::System.Web.UI.WebControls.Literal Literal7;
        protected global::System.Web.UI.WebControls.HiddenField HdnTabId;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvOrders;
        protected global::System.Web.UI.WebControls.HiddenField HdnType;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsOrders;
        protected global::System.Web.UI.WebControls.HiddenField HdnUserName;
    }
}
