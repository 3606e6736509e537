namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ServiceConfirm
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.Literal LtrServiceTitle;
        protected global::System.Web.UI.WebControls.Literal LtrProcessor;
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
        protected global::DradeZo.Framework.Controls.DatePicker DpkConfirmDate;
        protected global::DradeZo.Framework.Controls.RegexValidator Vdate;
        protected global::System.Web.UI.WebControls.TextBox TxtConfirmTime;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator ValeEndTime;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrEndTime;
        protected global::System.Web.UI.WebControls.TextBox TxtConfirmCaller;
        protected global::System.Web.UI.WebControls.DropDownList DropConfirmScore;
        protected global::System.Web.UI.HtmlControls.HtmlTextArea ConfirmFeedback;
        protected global::System.Web.UI.WebControls.HiddenField HdnItemId;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSave;
    }
}
