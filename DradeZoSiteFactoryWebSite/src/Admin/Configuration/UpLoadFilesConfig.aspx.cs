/*
 * Edits the site's upload settings. On the first request the page copies values from
 * SiteConfig.UploadFilesConfig into its form controls. On submit it checks the file-name rule,
 * copies each trimmed control value back onto that config object, adjusts the upload folder on
 * disk and saves through SiteConfig.UpdateConfig. Page_Load also sets three inline style strings
 * that show or hide the shop, resume and government sections, depending on the product edition.
 * CheckFolder must run while UploadDir still holds the stored value, before it is overwritten.
 */
using System;
using System.IO;
using System.Security;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Configuration
{
    /// <summary>
    /// 上传文件配置
    /// </summary>
    public partial class UpLoadFilesConfig : AdminPage
    {
        /// <summary>
        /// Inline style values. Each is reset to "display:none" on every request and set to empty
        /// for the sections the current edition enables.
        /// </summary>
        public string m_ShowShop;
        public string m_ShowResume;
        public string m_ShowGov;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Loading only on the first request keeps the posted-back control values from being
            // replaced by stored ones before BtnSubmit_Click reads them.
            if (!Page.IsPostBack)
            {
                ModifySiteInfo();
            }
            // These plain fields are not kept across postbacks, so they are recomputed on each
            // request. An edition that matches no case leaves all three sections hidden.
            m_ShowShop = "display:none";
            m_ShowResume = "display:none";
            m_ShowGov = "display:none";

            switch (SiteConfig.SiteInfo.ProductEditionOption)
            {
                case ProductEditionOptions.Enterprise:
                case ProductEditionOptions.EnterpriseWap:
                m_ShowShop = "";
                
                break;
                case ProductEditionOptions.Portal:
                case ProductEditionOptions.Ai:
                m_ShowResume = "";
                break;
                // All and EnterPrise_HR show both the shop and resume sections. Only Goverment
                // shows the government section.
                case ProductEditionOptions.All:
                case ProductEditionOptions.EnterPrise_HR:
                m_ShowShop = "";
                m_ShowResume = "";
                break;
                case ProductEditionOptions.Goverment:
                    m_ShowGov = "";
                    break;
            }
        }
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            // IsValid is false when any of the page's validators failed, and then nothing is read
            // or saved.
            if (IsValid)
            {
                #region 验证

                // The rule must be a non-empty run of letters, digits, underscores and the listed
                // {$...} tokens. For example, "img_{$Year}{$Random}" matches, while "a-b" or an
                // empty value does not, because '-' is not allowed and {1,} needs at least one
                // item.
                var r = new Regex(@"^([_a-zA-Z0-9]|\{\$Random\}|\{\$Year\}|\{\$Month\}|\{\$Day\}|\{\$Hour\}|\{\$Minute\}|\{\$Second\}|\{\$Origin\}){1,}$");
                if (!r.IsMatch(TxtFileNameRule.Value.Trim()))
                {
                    WriteErrMsg("上传文件名保存规则：文件名只能以字母、数字、下划线及可用变量组成");
                }

                #endregion

                #region 取值

                UploadFilesConfig uploadObj = SiteConfig.UploadFilesConfig;
                var siteInfoObj = SiteConfig.SiteOption;
                try
                {
                    uploadObj.AdzoneFileType = TxtAdzoneFileType.Text.Trim();
                    uploadObj.AdzoneFilePath = TxtAdzoneFilePath.Text.Trim();

                    uploadObj.AuthorFileType = TxtAuthorFileType.Text.Trim();
                    uploadObj.AuthorFilePath = TxtAuthorFilePath.Text.Trim();

                    uploadObj.SourceFileType = TxtSourceFileType.Text.Trim();
                    uploadObj.SourceFilePath = TxtSourceFilePath.Text.Trim();

                    uploadObj.TrademarkFileType = TxtTrademarkFileType.Text.Trim();
                    uploadObj.TrademarkFilePath = TxtTrademarkFilePath.Text.Trim();

                    uploadObj.ProducerFileType = TxtProducerFileType.Text.Trim();
                    uploadObj.ProducerFilePath = TxtProducerFilePath.Text.Trim();

                    uploadObj.ShopFileType = TxtShopFileType.Text.Trim();
                    uploadObj.ShopFilePath = TxtShopFilePath.Text.Trim();

                    uploadObj.UserFileType = TxtUserFileType.Text.Trim();
                    uploadObj.UserFilePath = TxtUserFilePath.Text.Trim();

                    uploadObj.ResumeFileType = TxtResumeFileType.Text.Trim();
                    uploadObj.ResumeFilePath = TxtResumeFilePath.Text.Trim();

                    uploadObj.OrganizationFileType = TxtOrganizationFileType.Text.Trim();
                    uploadObj.OrganizationFilePath = TxtOrganizationFilePath.Text.Trim();

                    uploadObj.ProductstyleFileType = TxtProductstyleFileType.Text.Trim();
                    uploadObj.ProductstyleFilePath = TxtProductstyleFilePath.Text.Trim();

                    uploadObj.ProductmultiplephotoFileType = TxtProductmultiplephotoFileType.Text.Trim();
                    uploadObj.ProductmultiplephotoFilePath = TxtProductmultiplephotoFilePath.Text.Trim();
                    
                    uploadObj.MessageAttachFilePath = TxtMessageAttachFilePath.Text.Trim();
                    uploadObj.MessageAttachFileType = TxtMessageAttachFileType.Text.Trim();

                    uploadObj.EmailAttachFilePath = TxtEmailAttachFilePath.Text.Trim();
                    uploadObj.EmailAttachFileType = TxtEmailAttachFileType.Text.Trim();

                    uploadObj.BlogFileType = TxtBlogFileType.Text.Trim();
                    uploadObj.BlogFilePath = TxtBlogFilePath.Text.Trim();

                    // The file-name rule is read from the ComboBox Value, the same value the
                    // pattern above was tested against.
                    uploadObj.UploadFileName = TxtFileNameRule.Value.Trim();
                    // The government controls are stored in the Department properties.
                    uploadObj.DepartmentFileType = TxtGovFileType.Text.Trim();
                    uploadObj.DepartmentFilePath = TxtGovFilePath.Text.Trim();

                    uploadObj.UploadFileExts = TxtUploadFileExts.Text.Trim();
                    uploadObj.IsUseSilverlight = DataConverter.CBoolean(RadioIsUseSilverlight.SelectedValue);
                    // This compares the stored UploadDir with the entered one before UploadDir is
                    // reassigned below. Running it after that assignment would make both names
                    // equal, and no folder change would happen. Its boolean result is not used.
                    CheckFolder(uploadObj.UploadDir, TxtUploadDir.Text.Trim());
                    uploadObj.EnableUploadFiles = DataConverter.CBoolean(RadlEnableUploadFiles.SelectedValue);
                    // The path rule is taken as entered, without trimming.
                    uploadObj.UploadFilePathRule = TxtUploadFilePathRule.Value;
                    uploadObj.UploadFileMaxSize = DataConverter.CLng(TxtUploadFileMaxSize.Text);
                    uploadObj.UploadDir = TxtUploadDir.Text.Trim();
                    // The settings are saved only after every field is assigned and the folder
                    // step has finished. A SecurityException or UnauthorizedAccessException thrown
                    // earlier skips the save and is shown through the catch blocks below.
                    SiteConfig.UpdateConfig(uploadObj);
                    // Reports success and names this same page as the target.
                    WriteSuccessMsg("上传文件配置保存成功！", "UpLoadFilesConfig.aspx");
                }
                catch (SecurityException ex)
                {
                    // Only these two exception types are turned into an error message. Any other
                    // exception propagates.
                    WriteErrMsg(ex.Message);
                }
                catch (UnauthorizedAccessException ex)
                {
                    WriteErrMsg(ex.Message);
                }
                
                #endregion

            }
        }


        /// <summary>
        /// 载入上传文件配置
        /// </summary>
        private void ModifySiteInfo()
        {
            // Each control receives its matching stored property, mirroring the assignments in
            // BtnSubmit_Click.
            UploadFilesConfig uploadObj = SiteConfig.UploadFilesConfig;
            TxtAdzoneFileType.Text = uploadObj.AdzoneFileType;
            TxtAdzoneFilePath.Text = uploadObj.AdzoneFilePath;

            TxtAuthorFileType.Text = uploadObj.AuthorFileType;
            TxtAuthorFilePath.Text = uploadObj.AuthorFilePath;
            TxtSourceFileType.Text = uploadObj.SourceFileType;
            TxtSourceFilePath.Text = uploadObj.SourceFilePath;

            TxtTrademarkFileType.Text = uploadObj.TrademarkFileType;
            TxtTrademarkFilePath.Text = uploadObj.TrademarkFilePath;

            TxtProducerFileType.Text = uploadObj.ProducerFileType;
            TxtProducerFilePath.Text = uploadObj.ProducerFilePath;

            TxtShopFileType.Text = uploadObj.ShopFileType;
            TxtShopFilePath.Text = uploadObj.ShopFilePath;
            TxtUserFileType.Text = uploadObj.UserFileType;
            TxtUserFilePath.Text = uploadObj.UserFilePath;

            TxtResumeFileType.Text = uploadObj.ResumeFileType;
            TxtResumeFilePath.Text = uploadObj.ResumeFilePath;

            TxtOrganizationFileType.Text = uploadObj.OrganizationFileType;
            TxtOrganizationFilePath.Text = uploadObj.OrganizationFilePath;
            
            TxtProductstyleFileType.Text = uploadObj.ProductstyleFileType;
            TxtProductstyleFilePath.Text = uploadObj.ProductstyleFilePath;
            TxtProductmultiplephotoFileType.Text = uploadObj.ProductmultiplephotoFileType;
            TxtProductmultiplephotoFilePath.Text = uploadObj.ProductmultiplephotoFilePath;

            TxtMessageAttachFilePath.Text = uploadObj.MessageAttachFilePath;
            TxtMessageAttachFileType.Text = uploadObj.MessageAttachFileType;
            TxtEmailAttachFilePath.Text = uploadObj.EmailAttachFilePath;
            TxtEmailAttachFileType.Text = uploadObj.EmailAttachFileType;

            TxtGovFilePath.Text = uploadObj.DepartmentFilePath;
            TxtGovFileType.Text = uploadObj.DepartmentFileType;
            TxtUploadDir.Text = uploadObj.UploadDir;
            TxtUploadFilePathRule.Value =uploadObj.UploadFilePathRule;
            // SelectValue turns the stored booleans into the strings "true" or "false", which are
            // used as the selected value of the radio lists.
            RadlEnableUploadFiles.SelectedValue = SelectValue(uploadObj.EnableUploadFiles);
            TxtFileNameRule.Text = uploadObj.UploadFileName.ToString();
            // The file-name rule is set as both Text and Value of the ComboBox, and Value is the
            // one read back on submit.
            TxtFileNameRule.Value = uploadObj.UploadFileName.ToString();
            RadioIsUseSilverlight.SelectedValue = SelectValue(uploadObj.IsUseSilverlight);
            TxtUploadFileMaxSize.Text = uploadObj.UploadFileMaxSize.ToString();
            TxtBlogFileType.Text = uploadObj.BlogFileType;
            TxtBlogFilePath.Text = uploadObj.BlogFilePath;
            TxtUploadFileExts.Text = uploadObj.UploadFileExts;
        }


        /// <summary>
        /// Treats both names as folders under the application's physical root. It returns false and
        /// touches nothing when the names are equal; otherwise it creates, moves or leaves folders
        /// as described below and returns true.
        /// </summary>
        private bool CheckFolder(string oldName, string newName)
        {

            // The comparison is ordinal and ignores case, so renaming "Upload" to "upload" counts
            // as unchanged.
            if (String.Compare(oldName, newName, StringComparison.OrdinalIgnoreCase) != 0)
            {
                // MapPath("~/") gives the application root directory, and folder names are
                // appended to it by plain string concatenation.
                string oldFolder = Server.MapPath("~/");

                // With no previous folder name, only the new folder is created.
                if (String.IsNullOrEmpty(oldName))
                {
                    Directory.CreateDirectory(oldFolder + newName);
                }
                else if (Directory.Exists(oldFolder + oldName))
                {
                    // If the target folder already exists, the old folder stays where it is,
                    // nothing is moved, and the method still returns true.
                    if (!Directory.Exists(oldFolder + newName))
                    {
                        Directory.Move(oldFolder + oldName, oldFolder + newName);
                    }
                }
                else
                {
                    var oldDir = new DirectoryInfo(oldFolder + oldName);
                    if (!oldDir.Exists)
                    {
                        // The old folder is missing on disk, so the new one is created in its
                        // place.
                        Directory.CreateDirectory(oldFolder + newName);
                        return true;
                    }
                    FileInfo[] oldFiles = oldDir.GetFiles();
                    if (!String.IsNullOrEmpty(newName))
                        newName = VirtualPathUtility.AppendTrailingSlash(newName);

                    foreach (var tempInfo in oldFiles)
                    {
                        tempInfo.CopyTo(oldFolder + newName + tempInfo.Name);
                    }
                    Directory.Delete(oldFolder + oldName);
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// 启选中
        /// </summary>
        /// <param name="selected">选中状态</param>
        /// <returns></returns>
        private string SelectValue(bool selected)
        {
            // These strings serve as the selected value of the radio button lists.
            if (selected) return "true";
            return "false";
        }

    }
}
