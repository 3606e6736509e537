namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class AddressModify
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Label LblUserName;
        protected global::System.Web.UI.WebControls.TextBox TxtConsigneeName;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrContacterName;
        protected global::DradeZo.SiteFactory.WebSite.Controls.Shop.AddressPicker AddressPick;
        protected global::System.Web.UI.WebControls.TextBox TxtZipCode;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrZipCode;
        protected global::DradeZo.Framework.Controls.ZipCodeValidator VzipZipCode;
        protected global::System.Web.UI.WebControls.TextBox TxtPhone;
        protected global::DradeZo.Framework.Controls.TelephoneValidator VtelPhone;
        protected global::System.Web.UI.WebControls.CustomValidator ValxPhone;
        protected global::System.Web.UI.WebControls.TextBox TxtMobile;
        protected global::DradeZo.Framework.Controls.MobileValidator VmblMobile;
        protected global::System.Web.UI.WebControls.Button BtnSave;
    }
}
