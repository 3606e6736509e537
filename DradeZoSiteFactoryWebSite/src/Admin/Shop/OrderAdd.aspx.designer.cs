namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class OrderAdd
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.ScriptManager SmgeRegion;
        protected global::System.Web.UI.WebControls.Label LblTitle;
        protected global::System.Web.UI.WebControls.TextBox TxtUserName;
        protected global::DradeZo.SiteFactory.WebSite.Controls.FloatingDialog FdSelectUser;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrUserName;
        protected global::System.Web.UI.WebControls.TextBox TxtContacterName;
        protected global::DradeZo.SiteFactory.WebSite.Controls.FloatingDialog FdAddress;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrContacterName;
        protected global::DradeZo.SiteFactory.WebSite.Controls.Shop.AddressPicker AddressPick;
        protected global::System.Web.UI.UpdatePanel UpnlZipCode;
        protected global::System.Web.UI.WebControls.TextBox TxtZipCode;
        protected global::DradeZo.Framework.Controls.RegexValidator VzipZipCode;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrZipCode;
        protected global::System.Web.UI.WebControls.TextBox TxtPhone;
        protected global::DradeZo.Framework.Controls.RegexValidator VtelPhone;
        protected global::System.Web.UI.WebControls.CustomValidator ValxPhone;
        protected global::System.Web.UI.WebControls.TextBox TxtEmail;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValfEmail;
        protected global::DradeZo.Framework.Controls.RegexValidator VmailEmail;
        protected global::System.Web.UI.WebControls.TextBox TxtMobile;
        protected global::DradeZo.Framework.Controls.RegexValidator VmblMobile;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TdAgent;
        protected global::DradeZo.SiteFactory.WebSite.Controls.SelectAgent SelectAgent1;
        protected global::System.Web.UI.UpdatePanel UpnlDeliverType;
        protected global::System.Web.UI.WebControls.DropDownList DropDeliverType;
        protected global::System.Web.UI.WebControls.Label LblDeliverTypeIntro;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TdPaymentType;
        protected global::System.Web.UI.UpdatePanel UpnlPaymentType;
        protected global::System.Web.UI.WebControls.DropDownList DropPaymentType;
        protected global::System.Web.UI.WebControls.Label LblPaymentTypeIntro;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow TdInvoice;
        protected global::System.Web.UI.WebControls.TextBox TxtInvoiceContent;
        protected global::System.Web.UI.WebControls.CheckBox ChkNeedInvoice;
        protected global::System.Web.UI.WebControls.TextBox TxtFunctionary;
        protected global::DradeZo.SiteFactory.WebSite.Controls.FloatingDialog FdFunctionary;
        protected global::System.Web.UI.WebControls.TextBox TxtMemo;
        protected global::System.Web.UI.UpdatePanel UpnlOrderOption;
        protected global::System.Web.UI.WebControls.Repeater RepModel;
        protected global::System.Web.UI.WebControls.HiddenField HdnAdminName;
        protected global::System.Web.UI.WebControls.HiddenField HdnFunctionary;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnAdd;
        protected global::System.Web.UI.WebControls.Button BtnCancel;
    }
}
