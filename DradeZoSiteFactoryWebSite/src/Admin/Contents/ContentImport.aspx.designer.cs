namespace DradeZo.SiteFactory.WebSite.Admin.Contents
{
    public partial class ContentImport
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected System.Web.UI.ScriptManager ScriptManager1;

        protected System.Web.UI.WebControls.Wizard WzdProductImport;

        protected System.Web.UI.WebControls.WizardStep WizardStep1;

        protected System.Web.UI.UpdatePanel UpdatePanel1;

        protected System.Web.UI.WebControls.DropDownList DropContentNodeList;

        protected System.Web.UI.WebControls.DropDownList DropModelList;

        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrNodeList;

        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrModelName;

        protected DradeZo.SiteFactory.WebSite.Controls.FieldControl.SpecialType SpecialType1;

        protected System.Web.UI.WebControls.FileUpload UpExcellFile;

        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrExcellFile;

        protected System.Web.UI.WebControls.WizardStep WizardStep2;

        protected System.Web.UI.WebControls.Repeater RepeaterExcelFields;
    }
}
