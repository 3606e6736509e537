namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class OrderFeedbackDetail
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.Label LblOrderNum;
        protected global::System.Web.UI.WebControls.Label LblWriteTime;
        protected global::System.Web.UI.WebControls.Label LblUserName;
        protected global::System.Web.UI.WebControls.Label LblClientName;
        protected global::System.Web.UI.WebControls.Label LblContent;
        protected global::System.Web.UI.WebControls.Label LblReplyName;
        protected global::System.Web.UI.WebControls.Label LblReplyTime;
        protected global::System.Web.UI.WebControls.Label LblReplyContent;
    }
}
