namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class MoneyPayment
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected global::System.Web.UI.WebControls.Label LblClientName;

        protected global::System.Web.UI.WebControls.HiddenField HdnClientId;

        protected global::System.Web.UI.WebControls.Label LblUserName;

        protected global::System.Web.UI.WebControls.Label LblOrderNum;

        protected global::System.Web.UI.WebControls.HiddenField HdnOrderId;

        protected global::System.Web.UI.WebControls.Label LblMoneyTotal;

        protected global::System.Web.UI.WebControls.Label LblMoneyReceipt;

        protected global::DradeZo.Framework.Controls.DatePicker DpkPaymentDate;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrPaymentDate;

        protected global::DradeZo.Framework.Controls.RegexValidator VdateRemittanceDate;

        protected global::System.Web.UI.WebControls.TextBox TxtMoney;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrMoney;

        protected global::DradeZo.Framework.Controls.RegexValidator VmoneyMoney;

        protected global::System.Web.UI.WebControls.CheckBox ChkPoint;

        protected global::System.Web.UI.WebControls.TextBox TxtPoint;

        protected global::DradeZo.SiteFactory.ExtendedControls.ShowPointName ShowPointName2;

        protected global::DradeZo.SiteFactory.ExtendedControls.ShowPointName ShowPointName1;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator ValrPoint;

        protected global::System.Web.UI.WebControls.TextBox TxtRemark;

        protected global::System.Web.UI.WebControls.HiddenField HdnAdminName;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnAddPayment;

        protected global::System.Web.UI.WebControls.Button BtnReturn;
    }
}
