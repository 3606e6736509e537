namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class PaymentTypeUI
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected System.Web.UI.WebControls.Label LblTitle;
        protected System.Web.UI.WebControls.TextBox TxtTypeName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrTypeName;
        protected System.Web.UI.WebControls.TextBox TxtIntro;
        protected System.Web.UI.WebControls.DropDownList DropCategory;
        protected System.Web.UI.WebControls.TextBox TxtDiscount;
        protected System.Web.UI.WebControls.RangeValidator ValrDiscount;
        protected System.Web.UI.WebControls.CheckBox ChkIsDefault;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSave;
    }
}
