/*
 * Edits the site's upload settings: on the first request it copies the stored values from
 * SiteConfig.UploadFilesConfig and SiteConfig.SiteOption into the form controls, and on every
 * request it sets the shop and resume visibility styles from the product edition. On submit it
 * checks the file-name rule, writes every field back into those same two config objects, moves or
 * creates the upload folder on disk, and saves both objects. CheckFolder has to run while
 * SiteOption.UploadDir still holds the old folder name, so it is called before that property is
 * overwritten.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DradeZo.Framework.Controls;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using System.Text.RegularExpressions;
using System.Security;
using System.IO;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.WebSite.Admin.Configuration
{
    public partial class UpLoadFilesConfig : AdminPage
    {
        /// <summary>
        /// CSS style value for the shop section: "display:none" hides it and an empty string leaves
        /// it visible; Page_Load sets it again on every request.
        /// </summary>
        public string m_ShowShop; //后台是否显示商城
        public string m_ShowResume; //后台是否显示简历管理


        /// <summary>
        /// Controls are filled only when the page is not a postback, so that a submit keeps what
        /// the user typed; the two style fields are plain fields, not view state, so they are
        /// recomputed below on postbacks too.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            #region 判断后台是否显示商城
            if (!Page.IsPostBack)
            {
               
                ModifySiteInfo();
            }
            // Both sections start hidden, and each case in the switch only ever clears the style
            // to show its section.
            m_ShowShop = "display:none";
            m_ShowResume = "display:none";
            switch (SiteConfig.SiteInfo.ProductEditionOption)
            {
                // These two cases share one body, so both editions show only the shop section.
                case ProductEditionOptions.Jianye: //商城版
                case ProductEditionOptions.Guanli: //全功能旗舰版

                    m_ShowShop = "";
                    break;
                case ProductEditionOptions.Post: //职效版
                case ProductEditionOptions.HumanResource: //职效版
                    m_ShowResume = "";
                    break;
                // These two editions show both sections.
                case ProductEditionOptions.ALL://内部测试版本
                case ProductEditionOptions.Enterprise:
                    m_ShowShop = "";
                    m_ShowResume = "";
                    break;
                // Any other edition leaves both sections hidden.
                default:
                    break;
            }
            #endregion
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            // IsValid is false if any of the page validators failed, in which case nothing is
            // saved.
            if (Page.IsValid)
            {
                #region 获取一条上传规则

                

                // The rule must be one or more pieces, each a letter, digit or underscore or one
                // exact token such as {$Year} or {$Random}; for example
                // "{$Year}{$Month}_{$Random}" matches, "a-b" fails on the hyphen, and an empty
                // value fails because of {1,}.
                var regExp = new Regex(@"^([_a-zA-Z0-9]|\{\$Random\}|\{\$Year\}|\{\$Month\}|\{\$Day\}|\{\$Hour\}|\{\$Minute\}|\{\$Second\}|\{\$Origin\}){1,}$");
                if (!regExp.IsMatch((TxtFileNameRule.Value.Trim())))
                {
                    WriteErrMsg("上传文件名保存规则：文件名只能以字母、数字、下划线及可用变量组成");
                }
                #endregion
                // Both objects are changed in place here and only saved by the two Update calls
                // once every field has been set.
                var UploadFiles = SiteConfig.UploadFilesConfig;
                var UploadFilesOption = SiteConfig.SiteOption;
                
                try
                {
                    #region 文件类型相对路径
                    UploadFiles.AdzoneFileType = TxtAdzoneFileType.Text.Trim();
                    UploadFiles.AdzoneFilePath = TxtAdzoneFilePath.Text.Trim();
                    UploadFiles.AuthorFileType = TxtAuthorFileType.Text.Trim();
                    UploadFiles.AuthorFilePath = TxtAuthorFilePath.Text.Trim();
                    UploadFiles.SourceFileType = TxtSourceFileType.Text.Trim();
                    UploadFiles.SourceFilePath = TxtSourceFilePath.Text.Trim();
                    UploadFiles.TrademarkFileType = TxtTrademarkFileType.Text.Trim();
                    UploadFiles.TrademarkFilePath = TxtTrademarkFilePath.Text.Trim();
                    UploadFiles.ProducerFileType = TxtProducerFileType.Text.Trim();
                    UploadFiles.ProducerFilePath = TxtProducerFilePath.Text.Trim();
                    UploadFiles.ShopFileType = TxtShopFileType.Text.Trim();
                    UploadFiles.ShopFilePath = TxtShopFilePath.Text.Trim();
                    UploadFiles.UserFileType = TxtUserFileType.Text.Trim();
                    UploadFiles.UserFilePath = TxtUserFilePath.Text.Trim();
                    UploadFiles.ResumeFileType = TxtResumeFileType.Text.Trim();
                    UploadFiles.ResumeFilePath = TxtResumeFilePath.Text.Trim();
                    UploadFiles.OrganizationFileType = TxtOrganizationFileType.Text.Trim();
                    UploadFiles.OrganizationFilePath = TxtOrganizationFilePath.Text.Trim();
                    UploadFiles.ProductstyleFileType = TxtProductstyleFileType.Text.Trim();
                    UploadFiles.ProductstyleFilePath = TxtProductstyleFilePath.Text.Trim();
                    UploadFiles.ProductmultiplephotoFileType = TxtProductmultiplephotoFileType.Text.Trim();
                    UploadFiles.ProductmultiplephotoFilePath = TxtProductmultiplephotoFilePath.Text.Trim();
                    UploadFiles.UploadFileName = TxtFileNameRule.Value.Trim();
                    #endregion


                    // Compares the stored folder with the new text and changes the disk to match;
                    // this must come before UploadDir is reassigned below, or the old name would
                    // be lost.
                    CheckFolder(UploadFilesOption.UploadDir, TxtUploadDir.Text.Trim());

                    // Parses the radio list value, whose items are the "true"/"false" strings
                    // produced by SelectValue.
                    UploadFilesOption.EnableUploadFiles = DataConverter.CBoolean(RadlEnableUploadFiles.SelectedValue);
                    UploadFilesOption.UploadFilePathRule = TxtUploadFilePathRule.Value;
                    UploadFilesOption.UploadFileMaxSize = DataConverter.CLng(TxtUploadFileMaxSize.Text);
                    UploadFilesOption.UploadDir = TxtUploadDir.Text.Trim();
                                      
                    // If CheckFolder throws, control jumps to a catch block before either Update
                    // call, so neither object is saved.
                    SiteConfig.Update(UploadFilesOption);
                    SiteConfig.Update(UploadFiles);
                    this.WriteSuccessMsg("上传文件配置保存成功！", "UpLoadFilesConfig.aspx");
                }
                catch (SecurityException ex)
                {
                    // Only security and access-denied exceptions are caught and shown as messages;
                    // any other exception type leaves this method.
                    WriteErrMsg(ex.Message);
                }
                catch (UnauthorizedAccessException ex)
                {
                    WriteErrMsg(ex.Message);
                }


            }
        }
        /// <summary>
        /// 为了页面显示而单独写的一个方法
        /// </summary>
        private void ModifySiteInfo()
        {
            // Reads the same two objects that BtnSubmit_Click writes back, so the form shows
            // exactly what was last saved.
            var UploadFiles = SiteConfig.UploadFilesConfig;
            var UploadFilesOption = SiteConfig.SiteOption;

            TxtAdzoneFileType.Text = UploadFiles.AdzoneFileType;
            TxtAdzoneFilePath.Text = UploadFiles.AdzoneFilePath;
            TxtAuthorFileType.Text = UploadFiles.AuthorFileType;
            TxtAuthorFilePath.Text = UploadFiles.AuthorFilePath;
            TxtSourceFileType.Text = UploadFiles.SourceFileType;
            TxtSourceFilePath.Text = UploadFiles.SourceFilePath;
            TxtTrademarkFileType.Text = UploadFiles.TrademarkFileType;
            TxtTrademarkFilePath.Text = UploadFiles.TrademarkFilePath;
            TxtProducerFileType.Text = UploadFiles.ProducerFileType;
            TxtProducerFilePath.Text = UploadFiles.ProducerFilePath;
            TxtShopFileType.Text = UploadFiles.ShopFileType;
            TxtShopFilePath.Text = UploadFiles.ShopFilePath;
            TxtUserFileType.Text = UploadFiles.UserFileType;
            TxtUserFilePath.Text = UploadFiles.UserFilePath;
            TxtResumeFileType.Text = UploadFiles.ResumeFileType;
            TxtResumeFilePath.Text = UploadFiles.ResumeFilePath;
            TxtOrganizationFileType.Text = UploadFiles.OrganizationFileType;
            TxtOrganizationFilePath.Text = UploadFiles.OrganizationFilePath;
            TxtProductstyleFileType.Text = UploadFiles.ProductstyleFileType;
            TxtProductstyleFilePath.Text = UploadFiles.ProductstyleFilePath;
            TxtProductmultiplephotoFileType.Text = UploadFiles.ProductmultiplephotoFileType;
            TxtProductmultiplephotoFilePath.Text = UploadFiles.ProductmultiplephotoFilePath;

            TxtUploadDir.Text = UploadFilesOption.UploadDir;
            TxtUploadFilePathRule.Value = UploadFilesOption.UploadFilePathRule;
            RadlEnableUploadFiles.SelectedValue = SelectValue(UploadFilesOption.EnableUploadFiles);
            // The combo box gets both Text and Value, and the submit handler reads Value for the
            // regex check and for saving.
            TxtFileNameRule.Text = UploadFiles.UploadFileName.ToString();
            TxtFileNameRule.Value = UploadFiles.UploadFileName.ToString();
            TxtUploadFileMaxSize.Text = UploadFilesOption.UploadFileMaxSize.ToString();
        }

        /// <summary>
        /// 检测栏目目录是否有变化,如果有就重命名
        /// </summary>
        /// <param name="oldName">原始栏目目录</param>
        /// <param name="newName">新栏目目录</param>
        /// <returns>返回值</returns>
        private bool CheckFolder(string oldName, string newName)
        {
            // The compare ignores case, so "UploadFiles" and "uploadfiles" count as equal: nothing
            // on disk changes and the method returns false.
            if (string.Compare(oldName, newName, StringComparison.OrdinalIgnoreCase) != 0) //判断两文件夹是否相等
            {
                // Both folder names are joined straight onto the physical path of the site root.
                var relativeWebPath = Server.MapPath("~/");
                if (string.IsNullOrEmpty(oldName)) //原始根目录为空，则创建添加一个目录即可
                {
                    // With no old folder name there is nothing to move, so only the new folder is
                    // created.
                    Directory.CreateDirectory(relativeWebPath + newName);
                }
                else if (Directory.Exists(relativeWebPath + oldName)) //原始栏目目录存在则重命名文件夹
                {
                    // If the target folder already exists, nothing is moved and the old folder
                    // stays where it is.
                    if (!Directory.Exists(relativeWebPath + newName))
                    {
                        //新文件夹不存在则移动文件夹
                        Directory.Move(relativeWebPath + oldName, relativeWebPath + newName);
                    }
                }
                else //原始文件夹不存在，但是数据库中有，预防错误
                {
                    // This branch runs when the old folder is named but was not found on disk;
                    // files are copied only if dir.Exists, and otherwise the array stays empty.
                    var dir = new DirectoryInfo(relativeWebPath + oldName);
                    var files = dir.Exists ? dir.GetFiles() : new FileInfo[0]; //获取原始文件夹下的所有文件
                    Directory.CreateDirectory(relativeWebPath + newName);
                    if (!string.IsNullOrEmpty(newName))
                        newName = VirtualPathUtility.AppendTrailingSlash(newName);
                    foreach (var file in files) //复制到新文件夹
                    {
                        file.CopyTo(relativeWebPath + newName + file.Name);
                    }

                    if (dir.Exists)
                        Directory.Delete(relativeWebPath + oldName);
                }
                // True means the names differed, whichever of the branches above ran.
                return true;
            }
            return false;
        }
        /// <summary>
        /// Turns a bool into the "true" or "false" item value used by the RadlEnableUploadFiles
        /// list.
        /// </summary>
        private string SelectValue(bool selected)
        {
            if (selected == true)
            {
                return "true";
            }
            else
            {
                return "false";
            }
        }

      

    }
}
