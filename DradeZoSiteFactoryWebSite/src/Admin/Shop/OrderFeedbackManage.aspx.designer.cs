namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class OrderFeedbackManage
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitAllFeedBack;
        protected global::System.Web.UI.WebControls.LinkButton LinkAll;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitUnFeedBack;
        protected global::System.Web.UI.WebControls.LinkButton LinkUnFeedBack;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitFeedBack;
        protected global::System.Web.UI.WebControls.LinkButton LinkFeedBack;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvFeedback;
        protected global::System.Web.UI.WebControls.HiddenField HdnType;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsFeedback;
    }
}
