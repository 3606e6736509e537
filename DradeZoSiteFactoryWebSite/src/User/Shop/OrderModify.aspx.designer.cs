namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public partial class OrderModify
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected global::System.Web.UI.WebControls.Label LblOrderNum;
        protected global::System.Web.UI.WebControls.Label LblClientName;
        protected global::System.Web.UI.WebControls.Label LblUserName;
        protected global::System.Web.UI.WebControls.Label LblInputTime;
        protected global::System.Web.UI.WebControls.Label LblNeedInvoice;
        protected global::System.Web.UI.WebControls.Label LblInvoiced;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblStatus;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblMoneyTotal;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblDeliverStatus;
        protected global::System.Web.UI.WebControls.TextBox TxtContacterName;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrContacterName;
        protected global::System.Web.UI.WebControls.TextBox TxtPhone;
        protected global::DradeZo.Framework.Controls.TelephoneValidator VtelPhone;
        protected global::System.Web.UI.WebControls.CustomValidator ValxPhone;
        protected global::System.Web.UI.WebControls.TextBox TxtAddress;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrAddress;
        protected global::System.Web.UI.WebControls.TextBox TxtZipCode;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrZipCode;
        protected global::DradeZo.Framework.Controls.ZipCodeValidator VzipZipCode;
        protected global::System.Web.UI.WebControls.TextBox TxtEmail;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrEmail;
        protected global::DradeZo.Framework.Controls.EmailValidator VmailEmail;
        protected global::System.Web.UI.WebControls.TextBox TxtMobile;
        protected global::DradeZo.Framework.Controls.MobileValidator VmblMobile;
        protected global::System.Web.UI.WebControls.DropDownList DropOrderType;
        protected global::DradeZo.Framework.Controls.DatePicker DpkBeginDate;
        protected global::DradeZo.Framework.Controls.DateValidator VdateBeginDate;
        protected global::System.Web.UI.WebControls.DropDownList DropPaymentType;
        protected global::System.Web.UI.WebControls.DropDownList DropDeliverType;
        protected global::System.Web.UI.WebControls.Button BtnOrderModify;
        protected global::System.Web.UI.WebControls.Button BtnReturn;
        protected global::System.Web.UI.WebControls.HiddenField HdnOrderId;
        protected global::System.Web.UI.WebControls.HiddenField HdnState;
        protected global::System.Web.UI.WebControls.HiddenField HdnMoneyTotal;
        protected global::System.Web.UI.WebControls.HiddenField HdnMoneyGoods;
        protected global::System.Web.UI.WebControls.HiddenField HdnDiscountPayment;
        protected global::System.Web.UI.WebControls.HiddenField HdnCouponID;
    }
}
