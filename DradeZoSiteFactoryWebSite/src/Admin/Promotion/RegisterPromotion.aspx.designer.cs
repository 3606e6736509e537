namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public partial class RegisterPromotion
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvRegister;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsSearch;
        protected global::System.Web.UI.WebControls.Button EBtnBatchDelete;
        protected global::System.Web.UI.WebControls.Button BtnApply;
        protected global::System.Web.UI.WebControls.Button BtnCancel;
        protected global::System.Web.UI.WebControls.DropDownList DrpSearchType;
        protected global::System.Web.UI.WebControls.TextBox TxtFiled;
        protected global::DradeZo.Framework.Controls.DatePicker DpkStart;
        protected global::DradeZo.Framework.Controls.RegexValidator VregDateStart;
        protected global::DradeZo.Framework.Controls.DatePicker DpkEnd;
        protected global::DradeZo.Framework.Controls.RegexValidator VregDateEnd;
        protected global::System.Web.UI.WebControls.Button BtnSearch;
    }
}
