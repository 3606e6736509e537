namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class AddressModify
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.WebControls.Label LblUserName;
        protected System.Web.UI.WebControls.TextBox TxtConsigneeName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrContacterName;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.AddressPicker AddressPick;
        protected System.Web.UI.WebControls.TextBox TxtZipCode;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrZipCode;
        protected DradeZo.Framework.Controls.RegexValidator VzipZipCode;
        protected System.Web.UI.WebControls.TextBox TxtPhone;
        protected DradeZo.Framework.Controls.RegexValidator VtelPhone;
        protected System.Web.UI.WebControls.CustomValidator ValxPhone;
        protected System.Web.UI.WebControls.TextBox TxtMobile;
        protected DradeZo.Framework.Controls.RegexValidator VmblMobile;
        protected System.Web.UI.WebControls.Button BtnSave;
    }
}
