namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class AddIncome
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected global::System.Web.UI.WebControls.TextBox TxtClientName;

        protected global::System.Web.UI.WebControls.TextBox TxtBalance;

        protected global::System.Web.UI.WebControls.TextBox TxtMoney;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrMoney;

        protected global::DradeZo.Framework.Controls.RegexValidator VmoneyMoney;

        protected global::System.Web.UI.WebControls.TextBox TxtRemark;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrRemark;

        protected global::System.Web.UI.WebControls.TextBox TxtMemo;

        protected global::System.Web.UI.WebControls.HiddenField HdnClientId;

        protected global::System.Web.UI.WebControls.Button BtnSave;

        protected global::System.Web.UI.WebControls.Button BtnCancel;
    }
}
