namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ServiceSearch
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.TextBox TxtClientName;
        protected global::System.Web.UI.WebControls.TextBox TxtServiceTitle;
        protected global::System.Web.UI.WebControls.TextBox TxtProcessor;
        protected global::System.Web.UI.WebControls.TextBox TxtInputer;
        protected global::System.Web.UI.WebControls.TextBox TxtConfirmCaller;
        protected global::System.Web.UI.WebControls.DropDownList DropTakeTime;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlServiceType;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlServiceMode;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlServiceResult;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlIsConfirm;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlConfirmScore;
        protected global::DradeZo.Framework.Controls.DatePicker DpkServiceBeginTime;
        protected global::DradeZo.Framework.Controls.DatePicker DpkServiceEndTime;
        protected global::DradeZo.Framework.Controls.DatePicker DpkConfirmBeginTime;
        protected global::DradeZo.Framework.Controls.DatePicker DpkConfirmEndTime;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
    }
}
