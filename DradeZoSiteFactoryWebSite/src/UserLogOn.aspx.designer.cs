namespace DradeZo.SiteFactory.WebSite
{
    public partial class UserLogOn
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Login;
        protected global::System.Web.UI.WebControls.Panel panSiteFactory;
        protected global::System.Web.UI.WebControls.Localize Localize2;
        protected global::System.Web.UI.WebControls.TextBox TxtUserName;
        protected global::System.Web.UI.WebControls.Localize Localize3;
        protected global::System.Web.UI.WebControls.TextBox TxtPassword;
        protected global::System.Web.UI.WebControls.PlaceHolder PhValCode;
        protected global::System.Web.UI.WebControls.Localize Localize4;
        protected global::System.Web.UI.WebControls.TextBox TxtValidateCode;
        protected global::DradeZo.Framework.Controls.ValidateCode VcodeLogOn;
        protected global::System.Web.UI.WebControls.DropDownList DropExpiration;
        protected global::System.Web.UI.WebControls.ImageButton IbtnEnter;
        protected global::System.Web.UI.WebControls.Localize Localize5;
        protected global::System.Web.UI.WebControls.Localize Localize6;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrUserName;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrPassword;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrValidateCode;
        protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected global::System.Web.UI.WebControls.Panel panPririFen;
        protected global::System.Web.UI.WebControls.TextBox TxtAlipayUserName;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator regAlipayUserName;
        protected global::System.Web.UI.WebControls.ImageButton btnAlipayLogins;
        protected global::System.Web.UI.WebControls.Localize Localize7;
        protected global::System.Web.UI.WebControls.TextBox TxtAlipayUser;
        protected global::System.Web.UI.WebControls.Localize Localize8;
        protected global::System.Web.UI.WebControls.TextBox TxtAlipayPass;
        protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
        protected global::System.Web.UI.WebControls.Localize Localize1;
        protected global::System.Web.UI.WebControls.TextBox TxtCode;
        protected global::DradeZo.Framework.Controls.ValidateCode valsCode;
        protected global::System.Web.UI.WebControls.DropDownList dropCookie;
        protected global::System.Web.UI.WebControls.ImageButton IbtnAlipayLogin;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator regAlipayUser;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator regAlipayPass;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator regAlipayCode;
        protected global::System.Web.UI.WebControls.ValidationSummary valsAlipaySum;
    }
}
