namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class Coupon
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Label LblTitle;
        protected global::System.Web.UI.WebControls.TextBox TxtCouponName;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrCouponName;
        protected global::System.Web.UI.WebControls.TextBox TxtCouponNumPattern;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrCouponNumPattern;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator Vale;
        protected global::System.Web.UI.WebControls.TextBox TxtMoney;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrMoney;
        protected global::DradeZo.Framework.Controls.MoneyValidator VmoneyMoney;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlState;
        protected global::System.Web.UI.WebControls.CheckBoxList ChklUserGroup;
        protected global::DradeZo.Framework.Controls.DatePicker DpkBeginDate;
        protected global::DradeZo.Framework.Controls.DateValidator VdateBeginDate;
        protected global::DradeZo.Framework.Controls.DatePicker DpkEndDate;
        protected global::DradeZo.Framework.Controls.DateValidator VdateEndDate;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlCouponCreateType;
        protected global::System.Web.UI.WebControls.PlaceHolder PlhSelectProduct;
        protected global::System.Web.UI.WebControls.Label LblSelectProductTitle;
        protected global::System.Web.UI.WebControls.PlaceHolder PlhList;
        protected global::System.Web.UI.WebControls.ListBox LstSelectedProduct;
        protected global::System.Web.UI.WebControls.CustomValidator ValxSelectedProduct;
        protected global::System.Web.UI.WebControls.CustomValidator ValxSelectedModel;
        protected global::System.Web.UI.WebControls.HiddenField HdnSelecedtProduct;
        protected global::System.Web.UI.WebControls.HiddenField HdnAllValue;
        protected global::System.Web.UI.WebControls.Button BtnSelectProduct;
        protected global::System.Web.UI.WebControls.TextBox TxtOrderMoney;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow couponNum;
        protected global::System.Web.UI.WebControls.TextBox TxtCouponNum;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrCouponNum;
        protected global::System.Web.UI.WebControls.RangeValidator rangCouponNum;
        protected global::System.Web.UI.WebControls.TextBox TxtLimitNum;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrLimitNum;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator ValeLimitNum;
        protected global::DradeZo.Framework.Controls.DatePicker DpkUseBeginDate;
        protected global::DradeZo.Framework.Controls.DateValidator VdateUseBeginDate;
        protected global::DradeZo.Framework.Controls.DatePicker DpkUseEndDate;
        protected global::DradeZo.Framework.Controls.DateValidator VdateUseEndDate;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlProductLimit;
        protected global::System.Web.UI.WebControls.PlaceHolder PlhProductLimit;
        protected global::System.Web.UI.WebControls.Label LblProductLimitTitle;
        protected global::System.Web.UI.WebControls.ListBox LstLimit;
        protected global::System.Web.UI.WebControls.CustomValidator ValcLimitProduct;
        protected global::System.Web.UI.WebControls.CustomValidator ValcLimitModel;
        protected global::System.Web.UI.WebControls.HiddenField HdnLimit;
        protected global::System.Web.UI.WebControls.HiddenField HdnLimitAllValue;
        protected global::System.Web.UI.WebControls.Button BtnLimit;
        protected global::System.Web.UI.WebControls.TextBox TxtOrderTotalMoney;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrOrderTotalMoney;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator ValeOrderTotalMoney;
        protected global::System.Web.UI.WebControls.HiddenField HdnCouponID;
        protected global::System.Web.UI.WebControls.Button BtnSave;
    }
}
