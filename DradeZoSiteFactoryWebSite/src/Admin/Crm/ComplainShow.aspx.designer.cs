namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ComplainShow
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TdDateAndTime;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TdTitle;
        protected global::System.Web.UI.WebControls.HyperLink LnkClientName;
        protected global::System.Web.UI.WebControls.HyperLink LnkContacterName;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TdComplainType;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TdComplainMode;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TdMagnitudeOfExigence;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TdDefendant;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TdFirstReceiver;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TdCurrentOwner;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TdContent;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TdRemark;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TdEndTime;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TdProcessor;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TdProcess;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TdResult;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TdFeedback;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TdConfirmTime;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TdConfirmCaller;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TdConfirmScore;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TdConfirmFeedback;
        protected global::System.Web.UI.WebControls.Button BtnModify;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnDoProcess;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnFeedback;
        protected global::DradeZo.Framework.Controls.DatePicker DpkEnd;
        protected global::System.Web.UI.WebControls.TextBox TxtEndTime;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator ValeEndTime;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrEndTime;
        protected global::System.Web.UI.WebControls.TextBox TxtProcessor;
        protected global::System.Web.UI.WebControls.TextBox TxtProcess;
        protected global::System.Web.UI.WebControls.TextBox TxtResult;
        protected global::System.Web.UI.WebControls.TextBox TxtFeedback;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSaveProcess;
        protected global::DradeZo.Framework.Controls.DatePicker DpkFeedBack;
        protected global::System.Web.UI.WebControls.TextBox TxtFreeBackTime;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox TxtConfirmCaller;
        protected global::System.Web.UI.WebControls.DropDownList DropConfirmScore;
        protected global::System.Web.UI.WebControls.TextBox TxtFeedBack2;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSaveFeedBack;
        protected global::System.Web.UI.WebControls.HiddenField HdnItemId;
        protected global::System.Web.UI.WebControls.HiddenField HdnStatus;
    }
}
