namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductImport
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Wizard WzdProductImport;
        protected global::System.Web.UI.WebControls.WizardStep WizardStep1;
        protected global::System.Web.UI.WebControls.DropDownList dropFileType;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.DropDownList DropShopNodeList;
        protected global::System.Web.UI.WebControls.DropDownList DropModelList;
        protected global::DradeZo.SiteFactory.WebSite.Controls.FieldControl.SpecialType SpecialType1;
        protected global::System.Web.UI.WebControls.FileUpload UpExcellFile;
        protected global::System.Web.UI.WebControls.WizardStep WizardStep2;
        protected global::System.Web.UI.WebControls.Repeater RepeaterExcelFields;
    }
}
