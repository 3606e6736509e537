namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
    public partial class FileUpload
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.FileUpload FupFile;

        protected global::System.Web.UI.WebControls.Button BtnUpload;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValFile;

        protected global::System.Web.UI.WebControls.Label LblMessage;
    }
}
