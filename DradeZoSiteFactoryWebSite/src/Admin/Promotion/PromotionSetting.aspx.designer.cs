namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public partial class PromotionSetting
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlPayType;
        protected global::DradeZo.Framework.Controls.RegexValidator VmoneyMinimumAmount;
        protected global::System.Web.UI.WebControls.TextBox TxtMinimumAmount;
        protected global::DradeZo.Framework.Controls.RegexValidator VmoneyUnitAmount;
        protected global::System.Web.UI.WebControls.TextBox TxtUnitAmount;
        protected global::System.Web.UI.WebControls.CheckBox ChkUnitAmount;
        protected global::DradeZo.Framework.Controls.RegexValidator VmonyRegisterAmount;
        protected global::System.Web.UI.WebControls.TextBox TxtRegisterCommission;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlIsAdminApproval;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlIsExistIP;
        protected global::System.Web.UI.WebControls.TextBox TxtIPIntervalTime;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlDateUnits;
        protected global::DradeZo.Framework.Controls.RegexValidator Vreg;
        protected global::System.Web.UI.WebControls.Button BtnSubmit;
    }
}
