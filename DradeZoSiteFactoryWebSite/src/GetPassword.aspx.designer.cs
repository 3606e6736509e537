namespace DradeZo.SiteFactory.WebSite
{
    public partial class GetPassword
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.PlaceHolder PnlStep1;
        protected global::System.Web.UI.WebControls.TextBox TxtUserName;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrTxtUserName;
        protected global::System.Web.UI.WebControls.Button BtnStep1;
        protected global::System.Web.UI.WebControls.PlaceHolder PnlSendToEmail;
        protected global::System.Web.UI.WebControls.RadioButtonList RadPwdType;
        protected global::System.Web.UI.WebControls.Button btnSendEmail;
        protected global::System.Web.UI.WebControls.PlaceHolder PnlStep2;
        protected global::System.Web.UI.WebControls.Literal LitQuestion;
        protected global::System.Web.UI.WebControls.TextBox TxtAnswer;
        protected global::System.Web.UI.WebControls.TextBox TxtValidateCode;
        protected global::DradeZo.Framework.Controls.ValidateCode VcodeLogOn;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrValidateCode;
        protected global::System.Web.UI.WebControls.RadioButtonList RadListPwdType;
        protected global::System.Web.UI.WebControls.Button BtnStep2;
        protected global::System.Web.UI.WebControls.PlaceHolder PnlStep3;
        protected global::System.Web.UI.WebControls.TextBox TxtPassword;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidatorPassword;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator RequiredTxtPassword;
        protected global::System.Web.UI.WebControls.TextBox TxtConfirmPassword;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator RequiredTxtConfirmPassword;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValTxtConfirmPassword;
        protected global::System.Web.UI.WebControls.Button BtnStep3;
        protected global::System.Web.UI.WebControls.PlaceHolder PalChangePayPassword;
        protected global::System.Web.UI.WebControls.TextBox txtNewPayPassword;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegNewPayPassword;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator RequiredtxtNewPayPassword;
        protected global::System.Web.UI.WebControls.TextBox txtConfirmNewPayPassword;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator RequiredtxtConfirmNewPayPassword;
        protected global::System.Web.UI.WebControls.CompareValidator CompNewPayPassword;
        protected global::System.Web.UI.WebControls.Button btnChangePayPassword;
    }
}
