namespace DradeZo.SiteFactory.WebSite.Controls.Crm
{
    public partial class MainContacter
    {
        protected global::System.Web.UI.ScriptManagerProxy ScriptManagerProxy1;

        protected global::System.Web.UI.UpdatePanel UpdatePanelContacter;

        protected global::System.Web.UI.WebControls.Repeater RptContainer;

        protected global::System.Web.UI.WebControls.TextBox txtTrueName;

        protected global::System.Web.UI.WebControls.TextBox txtOfficePhone;

        protected global::System.Web.UI.WebControls.TextBox txtMobile;

        protected global::System.Web.UI.WebControls.TextBox txtQQ;

        protected global::System.Web.UI.WebControls.TextBox txtEmail;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnAddContacter;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblMsg;

        protected global::DradeZo.Framework.Controls.RegexValidator VtelOfficePhone;

        protected global::DradeZo.Framework.Controls.RegexValidator VmblMobile;

        protected global::DradeZo.Framework.Controls.RegexValidator VQQ;

        protected global::DradeZo.Framework.Controls.RegexValidator Vmail;
    }
}
