using System.Web.UI.WebControls;
using DradeZo.Framework.Controls;
using RequiredFieldValidator = System.Web.UI.WebControls.RequiredFieldValidator;

namespace DradeZo.SiteFactory.WebSite.Admin.Configuration
{
    public partial class UpLoadFilesConfig
    {
        protected ExtendedSiteMapPath SmpNavigator;
        protected RadioButtonList RadlEnableUploadFiles;
        protected RadioButtonList RadioIsUseSilverlight;
        protected TextBox TxtUploadFileMaxSize;
        protected RangeValidator ValgMaxFileSize;
        protected TextBox TxtUploadDir;
        protected RegularExpressionValidator RegularExpressionValidator12;
        protected TextBox TxtUploadFileExts;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected ComboBox TxtUploadFilePathRule;
        protected ComboBox TxtFileNameRule;
        protected RequiredFieldValidator RequiredFieldValidator6;
        protected TextBox TxtAdzoneFileType;
        protected TextBox TxtAdzoneFilePath;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected TextBox TxtAuthorFileType;
        protected TextBox TxtAuthorFilePath;
        protected RegularExpressionValidator RegularExpressionValidator2;
        protected TextBox TxtSourceFileType;
        protected TextBox TxtSourceFilePath;
        protected RegularExpressionValidator RegularExpressionValidator3;
        protected TextBox TxtUserFileType;
        protected TextBox TxtUserFilePath;
        protected RegularExpressionValidator RegularExpressionValidator7;
        protected TextBox TxtTrademarkFileType;
        protected TextBox TxtTrademarkFilePath;
        protected RegularExpressionValidator RegularExpressionValidator4;
        protected TextBox TxtProducerFileType;
        protected TextBox TxtProducerFilePath;
        protected RegularExpressionValidator RegularExpressionValidator5;
        protected TextBox TxtShopFileType;
        protected TextBox TxtShopFilePath;
        protected RegularExpressionValidator RegularExpressionValidator6;
        protected TextBox TxtProductstyleFileType;
        protected TextBox TxtProductstyleFilePath;
        protected RegularExpressionValidator RegularExpressionValidator10;
        protected TextBox TxtProductmultiplephotoFileType;
        protected TextBox TxtProductmultiplephotoFilePath;
        protected RegularExpressionValidator RegularExpressionValidator11;
        protected TextBox TxtResumeFileType;
        protected TextBox TxtResumeFilePath;
        protected RegularExpressionValidator RegularExpressionValidator8;
        protected TextBox TxtOrganizationFileType;
        protected TextBox TxtOrganizationFilePath;
        protected RegularExpressionValidator RegularExpressionValidator9;
        protected TextBox TxtEmailAttachFileType;
        protected TextBox TxtEmailAttachFilePath;
        protected RegularExpressionValidator RegularExpressionValidator14;
        protected TextBox TxtMessageAttachFileType;
        protected TextBox TxtMessageAttachFilePath;
        protected RegularExpressionValidator RegularExpressionValidator13;
        protected TextBox TxtBlogFileType;
        protected TextBox TxtBlogFilePath;
        protected RegularExpressionValidator RegularExpressionValidator15;
        protected TextBox TxtGovFileType;
        protected TextBox TxtGovFilePath;
        protected RegularExpressionValidator RegularExpressionValidator16;
        protected Button BtnSubmit;
    }
}
