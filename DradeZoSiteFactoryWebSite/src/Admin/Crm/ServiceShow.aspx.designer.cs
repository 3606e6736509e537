namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ServiceShow
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.Literal LtrServiceTitle;
        protected global::System.Web.UI.WebControls.Literal LtrProcessor;
        protected global::System.Web.UI.WebControls.Literal LtrInputer;
        protected global::System.Web.UI.WebControls.Literal LtrClientName;
        protected global::System.Web.UI.WebControls.Literal LtrContacterName;
        protected global::System.Web.UI.WebControls.Literal LtrServiceType;
        protected global::System.Web.UI.WebControls.Literal LtrServiceMode;
        protected global::System.Web.UI.WebControls.Literal LtrServiceTime;
        protected global::System.Web.UI.WebControls.Literal LtrTakeTime;
        protected global::System.Web.UI.WebControls.Literal LtrServiceContent;
        protected global::System.Web.UI.WebControls.Literal LtrServiceResult;
        protected global::System.Web.UI.WebControls.Literal LtrFeedback;
        protected global::System.Web.UI.WebControls.Literal LtrRemark;
        protected global::System.Web.UI.WebControls.Literal LtrConfirmTime;
        protected global::System.Web.UI.WebControls.Literal LtrConfirmCaller;
        protected global::System.Web.UI.WebControls.Literal LtrConfirmScore;
        protected global::System.Web.UI.WebControls.Literal LtrConfirmFeedback;
        protected global::System.Web.UI.WebControls.HiddenField HdnItemId;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnModify;
        protected global::System.Web.UI.WebControls.Label LblServicePoint;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnModifyService;
    }
}
