namespace DradeZo.SiteFactory.WebSite.Admin.Configuration
{
    public partial class UpLoadFilesConfig
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.RadioButtonList RadlEnableUploadFiles;
        protected global::System.Web.UI.WebControls.TextBox TxtUploadFileMaxSize;
        protected global::System.Web.UI.WebControls.RangeValidator ValgMaxFileSize;
        protected global::System.Web.UI.WebControls.TextBox TxtUploadDir;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator12;
        protected global::DradeZo.Framework.Controls.ComboBox TxtUploadFilePathRule;
        protected global::DradeZo.Framework.Controls.ComboBox TxtFileNameRule;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
        protected global::System.Web.UI.WebControls.TextBox TxtAdzoneFileType;
        protected global::System.Web.UI.WebControls.TextBox TxtAdzoneFilePath;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected global::System.Web.UI.WebControls.TextBox TxtAuthorFileType;
        protected global::System.Web.UI.WebControls.TextBox TxtAuthorFilePath;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
        protected global::System.Web.UI.WebControls.TextBox TxtSourceFileType;
        protected global::System.Web.UI.WebControls.TextBox TxtSourceFilePath;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
        protected global::System.Web.UI.WebControls.TextBox TxtUserFileType;
        protected global::System.Web.UI.WebControls.TextBox TxtUserFilePath;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator7;
        protected global::System.Web.UI.WebControls.TextBox TxtTrademarkFileType;
        protected global::System.Web.UI.WebControls.TextBox TxtTrademarkFilePath;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator4;
        protected global::System.Web.UI.WebControls.TextBox TxtProducerFileType;
        protected global::System.Web.UI.WebControls.TextBox TxtProducerFilePath;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator5;
        protected global::System.Web.UI.WebControls.TextBox TxtShopFileType;
        protected global::System.Web.UI.WebControls.TextBox TxtShopFilePath;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator6;
        protected global::System.Web.UI.WebControls.TextBox TxtProductstyleFileType;
        protected global::System.Web.UI.WebControls.TextBox TxtProductstyleFilePath;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator10;
        protected global::System.Web.UI.WebControls.TextBox TxtProductmultiplephotoFileType;
        protected global::System.Web.UI.WebControls.TextBox TxtProductmultiplephotoFilePath;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator11;
        protected global::System.Web.UI.WebControls.TextBox TxtResumeFileType;
        protected global::System.Web.UI.WebControls.TextBox TxtResumeFilePath;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator8;
        protected global::System.Web.UI.WebControls.TextBox TxtOrganizationFileType;
        protected global::System.Web.UI.WebControls.TextBox TxtOrganizationFilePath;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator9;
        protected global::System.Web.UI.WebControls.Button BtnSubmit;
    }
}
