namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class RefundUI
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.ScriptManager SmgeRefund;
        protected global::System.Web.UI.WebControls.Label LblClientName;
        protected global::System.Web.UI.WebControls.HiddenField HdnClientId;
        protected global::System.Web.UI.WebControls.Label LblUserName;
        protected global::System.Web.UI.WebControls.Label LblOrderNum;
        protected global::System.Web.UI.WebControls.HiddenField HdnOrderId;
        protected global::System.Web.UI.WebControls.Label LblMoneyTotal;
        protected global::System.Web.UI.WebControls.Label LblMoneyReceipt;
        protected global::DradeZo.Framework.Controls.DatePicker DpkRefundDate;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrRefundDate;
        protected global::DradeZo.Framework.Controls.DateValidator VdateRefundDate;
        protected global::System.Web.UI.WebControls.TextBox TxtHandlingCharge;
        protected global::System.Web.UI.WebControls.TextBox TxtMoney;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrMoney;
        protected global::DradeZo.Framework.Controls.MoneyValidator VmoneyMoney;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlRefundType;
        protected global::System.Web.UI.UpdatePanel UpnlLimitNum;
        protected global::System.Web.UI.WebControls.TextBox TxtRemark;
        protected global::DradeZo.SiteFactory.WebSite.Controls.Shop.SendMessageOfOrder SendMessageOfOrder1;
        protected global::System.Web.UI.WebControls.HiddenField HdnAdminName;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSaveRefund;
        protected global::System.Web.UI.WebControls.Button BtnReturn;
    }
}
