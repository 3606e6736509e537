namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class StudentManager
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvStudentManager;
        protected global::System.Web.UI.WebControls.HiddenField HdnschoolId;
        protected global::System.Web.UI.WebControls.HiddenField HdngradeId;
        protected global::System.Web.UI.WebControls.HiddenField HdnclassId;
        protected global::System.Web.UI.WebControls.HiddenField Hdnkeyword;
        protected global::System.Web.UI.WebControls.HiddenField Hdntype;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsStudent;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton EBtnBatchDelete;
        protected global::System.Web.UI.WebControls.Button btnImport;
        protected global::System.Web.UI.WebControls.Button btnAdd;
        protected global::System.Web.UI.WebControls.Button BtnExportExcel;
        protected global::System.Web.UI.WebControls.Button BtnPrint;
        protected global::System.Web.UI.WebControls.Label lblschoolname;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.DropDownList dropGrade;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.WebControls.DropDownList dropClass;
        protected global::System.Web.UI.WebControls.DropDownList dropType;
        protected global::System.Web.UI.WebControls.TextBox txtkeyword;
        protected global::System.Web.UI.WebControls.Button btnSeach;
    }
}
