/*
 * Handles admin uploads. Page_Load reads the module, node, model and field from the request and
 * session. InitFileExtArr then takes the allowed extensions, naming rule and Silverlight flag
 * either from the model field's positional settings or from the site upload config, and Page_Load
 * registers the client scripts. BtnUpload_Click checks the file against a blocked list, the
 * allowed list and a size limit, then asks FileSavePath for the folder, which also sets m_ShowPath
 * for the web path. It names, saves and records the file, and reports back to the parent frame
 * through startup scripts. Callback names from the request pass RequestJSFunctionName and message
 * text passes EscapeJSString before being written into script.
 */
using System; 
using System.IO;
using System.Text;
using System.Web;
using System.Collections.ObjectModel;

using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
    /// <summary>
    /// 后台附件上传管理
    /// </summary>
    public partial class FileUpload : AdminPage
    {
        #region 从QueryString中获取的属性

        /// <summary>
        /// 获取或设置模块名称
        /// </summary>
        private string m_ModuleName = string.Empty;
        /// <summary>
        /// 该文件上传后返回前台（放在input框的value）
        /// </summary>
        private string m_ShowPath;
        /// <summary>
        /// 获取或设置栏目编号
        /// </summary>
        private int m_NodeId = 0;
        /// <summary>
        /// 获取或设置模型编号
        /// </summary>
        private int m_ModelId = 0;
        /// <summary>
        /// 获取或设置支持的格式
        /// </summary>
        private string m_FileExtArr = null;
        /// <summary>
        /// 获取或设置文件命名规则(格式化字段)
        /// </summary>
        private string m_FileName = null;
        /// <summary>
        /// Loaded in Page_Load only when the node id is positive; FileSavePath uses it as the last
        /// fallback when no module name matches.
        /// </summary>
        private NodeInfo m_NodeInfo = null;
        /// <summary>
        /// Serves only as a non-null gate in InitFileExtArr; the field lookup itself uses
        /// m_ModelId.
        /// </summary>
        private ModelInfo m_ModelInfo = null;
        /// <summary>
        /// Together with m_ModelId, picks the field whose Settings give the extensions, naming
        /// rule, size, watermark and thumbnail options.
        /// </summary>
        private string m_FieldName = null;
        /// <summary>
        /// Set by InitFileExtArr and read by IsUseSilverlight to choose which load script the page
        /// registers.
        /// </summary>
        private bool m_IsUseSilverlight = false;
        #endregion

        #region 页面加载
        /// <summary>
        /// Runs on every request, postbacks included, so the fields are filled again before
        /// BtnUpload_Click reads them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Read before the authentication check. An unauthenticated request still has its
            // module name, but m_FileExtArr stays null, so an upload then stops at the
            // empty-extension check.
            m_ModuleName = RequestString("ModuleName");

            if (!PEContext.Current.Admin.Identity.IsAuthenticated)
            {
                return;
            }

            // A node id stored in session by GetUploadPath takes priority over the NodeId in the
            // request.
            if (Session["DradeZo:NodeId"] != null)
            {
                // The cast relies on the session value being an int, which is what GetUploadPath
                // stores.
                m_NodeId = (int)Session["DradeZo:NodeId"];
            }
            else
            {
                m_NodeId = DataConverter.CLng(Request["NodeId"]);
            }

            m_ModelId = DataConverter.CLng(Request["ModelId"]);
            m_FieldName = RequestString("FieldName");

            //获取以下属性的值,以便计算上传后文件的路径及文件名和其他的处理
            if (m_NodeId > 0)
            {
                m_NodeInfo = Nodes.GetCacheNodeById(m_NodeId);
            }

            if (m_ModelId > 0)
                m_ModelInfo = ModelManager.GetModelInfoById(m_ModelId);

            // InitFileExtArr must run before IsUseSilverlight, because it sets m_IsUseSilverlight.
            InitFileExtArr();
            SetSilverlightScript();
            IsUseSilverlight();
        }
        #endregion

        /// <summary>
        /// 回去允许上传文件的后缀名
        /// </summary>
        private void InitFileExtArr()
        {
            // The field path needs both a loaded model and a field name. If the model exists but
            // the field is not found, nothing is set and the upload later reports that no
            // extensions are configured.
            if (m_ModelInfo != null && !string.IsNullOrEmpty(m_FieldName))
            {
                FieldInfo field = Field.GetFieldInfoByFieldName(m_ModelId, m_FieldName);
                if (field != null)
                {
                    // Settings are positional, and each field type keeps the same option at a
                    // different index.
                    Collection<string> setting = field.Settings;
                    switch (field.FieldType)//字段类型判断
                    {
                        case FieldType.File:
                            // Index 2 is read without a count check; only the naming rule and
                            // Silverlight flag are guarded. For example, a File field with 9
                            // settings gets its naming rule from index 8 but keeps Silverlight
                            // off.
                            m_FileExtArr = setting[2];//附件后缀名
                            if (setting.Count > 8)
                            {
                                m_FileName = setting[8];//命名规则
                            }
                            if (setting.Count > 9)
                            {
                                m_IsUseSilverlight = DataConverter.CBoolean(setting[9]);
                            }
                            break;
                        case FieldType.Images:
                            // For image fields the extensions are at index 1, the naming rule at 5
                            // and the Silverlight flag at 7.
                            m_FileExtArr = setting[1];//缩略图后缀名
                            if (setting.Count > 5)
                            {
                                m_FileName = setting[5];//命名规则
                            }
                            if (setting.Count > 7)
                            {
                                m_IsUseSilverlight = DataConverter.CBoolean(setting[7]);
                            }
                            break;
                        case FieldType.Advanced://高级类型
                            // Advanced fields use index 1 for extensions, 3 for the naming rule
                            // and 4 for the Silverlight flag.
                            m_FileExtArr = setting[1];//网页编辑器图片后缀名
                            if (setting.Count > 3)
                            {
                                m_FileName = setting[3];//命名规则
                            }
                            if (setting.Count > 4)
                            {
                                m_IsUseSilverlight = DataConverter.CBoolean(setting[4]);
                            }
                            break;
                    }//end switch
                }//end if field !=null

            }
            else//没有栏目选定，那么就是其他模块的，如：在广告管理处使用上传控件，这就要对模块名称进行判断
            {
                // Matching is case-insensitive because of ToLower. A module not listed here leaves
                // m_FileExtArr null, and the upload is then refused at the empty-extension check.
                switch (m_ModuleName.ToLower())
                {
                    case "adzone":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.AdzoneFileType;
                        break;
                    case "author":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.AuthorFileType;
                        break;
                    case "source":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.SourceFileType;
                        break;
                    case "trademark":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.TrademarkFileType;
                        break;
                    case "producer":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.ProducerFileType;
                        break;
                    case "shop":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.ShopFileType;
                        break;
                    case "user":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.UserFileType;
                        break;
                    case "resume":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.ResumeFileType;
                        break;
                    case "organization":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.OrganizationFileType;
                        break;
                    case "productstyle":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.ProductstyleFileType;
                        break;
                    case "productmultiplephoto":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.ProductmultiplephotoFileType;
                        break;
                    case "blog":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.BlogFileType;
                        break;

                }//end switch
                // The naming rule and Silverlight flag come from site config for every module in
                // this branch, including names that matched no case.
                m_FileName = SiteConfig.UploadFilesConfig.UploadFileName;
                m_IsUseSilverlight = SiteConfig.UploadFilesConfig.IsUseSilverlight;

            }
        }

        /// <summary>
        /// 检查文件格式的合法性
        /// </summary> 
        private bool CheckFilePostfix(string fileExtension)
        {
            // The allowed list is pipe-separated, for example "jpg|gif". The caller passes the
            // extension without its dot, so ".JPG" is checked as "jpg".
            return StringHelper.FoundCharInArr(m_FileExtArr.ToLower(), fileExtension.ToLower(), "|");
        }

        /// <summary>
        /// 获取新文件的路径
        /// </summary> 
        private string FileSavePath()
        {
            // Returns the folder relative to the upload directory. It also sets m_ShowPath as a
            // side effect, so it must run before any web path is built.
            string fileSavePath = "";

            // Module names are compared case-insensitively. Modules not listed here, such as
            // ProductStyle, fall through to the node rule or to an empty path.
            if (string.Compare(m_ModuleName, "ADZone", StringComparison.OrdinalIgnoreCase) == 0)
            {
                fileSavePath = SiteConfig.UploadFilesConfig.AdzoneFilePath + "/";//上传路径
                m_ShowPath = fileSavePath;//显示路径
            }
            else if (string.Compare(m_ModuleName, "Author", StringComparison.OrdinalIgnoreCase) == 0)
            {
                fileSavePath = SiteConfig.UploadFilesConfig.AuthorFilePath + "/";//上传路径
                m_ShowPath = fileSavePath;//显示路径
            }
            else if (string.Compare(m_ModuleName, "Source", StringComparison.OrdinalIgnoreCase) == 0)
            {
                fileSavePath = SiteConfig.UploadFilesConfig.SourceFilePath + "/";//上传路径
                m_ShowPath = fileSavePath;//显示路径
            }
            else if (string.Compare(m_ModuleName, "Trademark", StringComparison.OrdinalIgnoreCase) == 0)
            {
                fileSavePath = SiteConfig.UploadFilesConfig.TrademarkFilePath + "/";//上传路径
                m_ShowPath = fileSavePath;//显示路径
            }
            else if (string.Compare(m_ModuleName, "Producer", StringComparison.OrdinalIgnoreCase) == 0)
            {
                fileSavePath = SiteConfig.UploadFilesConfig.ProducerFilePath + "/";//上传路径
                m_ShowPath = fileSavePath;//显示路径
            }
            else if (string.Compare(m_ModuleName, "User", StringComparison.OrdinalIgnoreCase) == 0)
            {
                fileSavePath = SiteConfig.UploadFilesConfig.UserFilePath + "/";//上传路径
                m_ShowPath = fileSavePath;//显示路径
            }
            else if (string.Compare(m_ModuleName, "Resume", StringComparison.OrdinalIgnoreCase) == 0)
            {
                fileSavePath = SiteConfig.UploadFilesConfig.ResumeFilePath + "/";//上传路径
                m_ShowPath = fileSavePath;//显示路径
            }
            else if (string.Compare(m_ModuleName, "Blog", StringComparison.OrdinalIgnoreCase) == 0)
            {
                fileSavePath = SiteConfig.UploadFilesConfig.BlogFilePath + "/";//上传路径
                m_ShowPath = fileSavePath;//显示路径
            }
            else if (string.Compare(m_ModuleName, "Organization", StringComparison.OrdinalIgnoreCase) == 0)
            {
                fileSavePath = SiteConfig.UploadFilesConfig.OrganizationFilePath + "/";//上传路径
                m_ShowPath = fileSavePath;//显示路径
            }
            else if (string.Compare(m_ModuleName, "Shop", StringComparison.OrdinalIgnoreCase) == 0)
            {
                fileSavePath = SiteConfig.UploadFilesConfig.ShopFilePath + "/";//上传路径
                m_ShowPath = fileSavePath;//显示路径
            }//模块上传路径获取完毕
            else if (m_NodeInfo != null && SiteConfig.UploadFilesConfig.EnableUploadFiles)
            {
                fileSavePath = Nodes.UploadPathParse(m_NodeInfo, FupFile.FileName);
                m_ShowPath = fileSavePath;//显示路径
            }

            // With no match the result is empty, so the file lands directly in UploadDir and
            // m_ShowPath keeps its earlier value, which is null on a fresh request.
            return fileSavePath;
        }

        /// <summary>
        /// 上传
        /// </summary> 
        protected void BtnUpload_Click(object sender, EventArgs e)
        {
            // The size limit is in kilobytes and is compared as fileSize * 1024 bytes further
            // down.
            int fileSize = 0;
            bool isThumb = false;
            bool isWaterMark = false;

            if (!FupFile.HasFile)
            {
                ReturnManage("上传失败，重新上传。");
                return;
            }

            if (!SiteConfig.UploadFilesConfig.EnableUploadFiles)
            {
                ReturnManage("权限错误：对不起网站没有开启上传权限。");
                return;
            }//如果已经禁止上传文件，那么直接返回


            // GetExtension keeps the leading dot, and the result is lowercased, so "Photo.JPG"
            // becomes ".jpg".
            string fileExtension = Path.GetExtension(FupFile.FileName).ToLower();//后缀名

            if (string.IsNullOrEmpty(m_FileExtArr))
            {
                ReturnManage("字段没有设置允许上传的后缀名！");
                return;
            }

            // Server-executable extensions are checked before the allowed list, so they are
            // refused even if a field's allowed list names them.
            string[] strsshell = new string[] { "asp", "asa", "aspx", "asmx", "axd", "cdx", "cer", "php", "php2", "php3", "php4", "php5", "shtml", "shtm", "jsp", "cgi" };
            string fileret = string.Join("|", strsshell);
            // The dot is stripped so the extension matches the bare entries in the blocked list.
            if (StringHelper.FoundCharInArr(fileret, fileExtension.Replace(".", ""), "|"))
            {
                ReturnManage("上传文件类型不对！不能上传危险类型！");
                return;
            }//避免用户上传shell程序

            if (!CheckFilePostfix(fileExtension.Replace(".", "")))
            {
                ReturnManage("上传文件类型不对！必须上传" + this.m_FileExtArr + "的后缀名！");
                return;
            }//不是要求的格式

            #region 获取文件大小信息，如果时网站管理员，就不进行后台设置文件大小的限制
            // Only the "Node" module reads size, watermark and thumbnail options from the field
            // settings. Any other field type leaves fileSize at 0, which rejects every non-empty
            // file.
            if (string.Compare(m_ModuleName, "Node", StringComparison.OrdinalIgnoreCase) == 0)
            {
                FieldInfo field = Field.GetFieldInfoByFieldName(m_ModelId, m_FieldName);
                Collection<string> setting = field.Settings;
                switch (field.FieldType)//字段类型判断
                {
                    case FieldType.File:
                        // File fields keep the size at index 1, the watermark flag at index 4 and
                        // the thumbnail flag at index 5.
                        fileSize = DataConverter.CLng(setting[1]);
                        isWaterMark = DataConverter.CBoolean(setting[4]);
                        isThumb = DataConverter.CBoolean(setting[5]);
                        break;
                    case FieldType.Images:
                        fileSize = DataConverter.CLng(setting[0]);
                        break;
                    case FieldType.Advanced:
                        fileSize = SiteConfig.UploadFilesConfig.UploadFileMaxSize;
                        break;
                }
            }
            else
            {
                fileSize = SiteConfig.UploadFilesConfig.UploadFileMaxSize;
            }
            //如果是点菜单中上传商品样式，也要遵循网站水印设置
            if (string.Compare(m_ModuleName, "ProductStyle", StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(m_ModuleName, "ProductMultiplePhoto", StringComparison.OrdinalIgnoreCase) == 0)
            {
                isWaterMark = SiteConfig.ShopConfig.IsWatermark;
            }


            // For non-admin users the limit is capped at their own upload size. For example, a
            // field limit of 2048 with a purview of 1024 gives 1024.
            if (!PEContext.Current.Admin.Identity.IsAuthenticated)
            {
                int maxSize = PEContext.Current.User.UserInfo.UserPurview.UploadSize;
                if (fileSize > maxSize)
                {
                    fileSize = maxSize;
                }
            }
            #endregion

            // Example: fileSize 500 allows up to 512000 bytes, so a 600000-byte file is rejected.
            if (FupFile.FileContent.Length > fileSize * 1024)
            {
                ReturnManage("请上传小于" + fileSize + "KB的文件！");
                return;
            }//如果是非管理员用户，禁止文件过大的图片，避免拥挤空间的

            // The random name is the default when neither the User rule nor a naming rule replaces
            // it.
            string fileRndName = DataSecurity.MakeFileRndName();
            string filePath = "";

            // Joining the upload directory and the relative folder can produce "//", which the
            // next line collapses into one slash.
            filePath = VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir) + FileSavePath();//路径
            filePath = filePath.Replace("//", "/");

            // The returned value replaces filePath and becomes the prefix for the existence
            // checks, the deletes and the save.
            filePath = FileSystemObject.CreateFileFolder(filePath, HttpContext.Current);

            // User uploads get a stable name: the MD5 of the UserNmae request value. An existing
            // file with that name and one of the allowed extensions is deleted first, and the loop
            // stops after the first one it deletes.
            if (string.Compare(m_ModuleName, "User", StringComparison.OrdinalIgnoreCase) == 0)//会员上传界面，需要将限制上传的文件先进行删除，否则其他格式的文件也会留存
            {
                fileRndName = StringHelper.MD5(RequestString("UserNmae"));
                string[] fileList = m_FileExtArr.Split('|');
                foreach (string fileItem in fileList)
                {

                    if (File.Exists(filePath + fileRndName + "." + fileItem))
                    {
                        File.Delete(filePath + fileRndName + "." + fileItem);
                        break;
                    }

                }
            }

            #region 按照命名规则观察的不同，采用不同的命名方式
            // A naming rule overrides both the random name and the User MD5 name, and only this
            // path checks for name collisions.
            if (!string.IsNullOrEmpty(m_FileName))
            {
                // Takes the client name without its last extension, or the whole name if it has no
                // dot. For example, "a.b.jpg" gives "a.b", which becomes "ab" once the dots are
                // removed below.
                string oldName = FupFile.FileName.Substring(0, FupFile.FileName.LastIndexOf(".") < 0 ? FupFile.FileName.Length : FupFile.FileName.LastIndexOf("."));
                fileRndName = m_FileName;
                // Date parts are not zero-padded, so a rule such as "{$Year}{$Month}" gives
                // "20243" for March.
                fileRndName = fileRndName.Replace("{$Year}", System.DateTime.Now.Year.ToString());
                fileRndName = fileRndName.Replace("{$Month}", System.DateTime.Now.Month.ToString());
                fileRndName = fileRndName.Replace("{$Day}", System.DateTime.Now.Day.ToString());
                fileRndName = fileRndName.Replace("{$Hour}", System.DateTime.Now.Hour.ToString());
                fileRndName = fileRndName.Replace("{$Minute}", System.DateTime.Now.Minute.ToString());
                fileRndName = fileRndName.Replace("{$Second}", System.DateTime.Now.Second.ToString());

                fileRndName = fileRndName.Replace("{$Origin}", oldName.Replace(".", ""));
                fileRndName = fileRndName.Replace("{$Random}", DataSecurity.MakeFileRndName());
                // If the built name already exists, a counter is appended through CheckFileExists.
                fileRndName = CheckFileExists(filePath, fileRndName, fileExtension, 0);
            }
            #endregion

            // fileRndName has no extension and fileExtension carries the dot, so the two join into
            // a full name.
            string saveFileFullPath = filePath + fileRndName + fileExtension;//文件路径
            FupFile.SaveAs(saveFileFullPath);

            // The web path starts from m_ShowPath, not UploadDir; it is what the record, the
            // thumbnail, the watermark and the callback all use.
            string webFilePath = m_ShowPath + fileRndName + fileExtension;//相对路径
            // The recorded size is the upload length in bytes, not kilobytes.
            AttachFileInfo fileInfo = AddFileRecord(fileExtension, fileRndName, webFilePath, FupFile.FileContent.Length); ;//添加记录

            #region 是否按照网站配置对图片进行缩略图处理
            if (isThumb)
            {
                // The thumbnail has the same name with "_S" added before the extension.
                string thumbPath = m_ShowPath + fileRndName + "_S" + fileExtension;
                Thumbs.GetThumbsPath(m_ShowPath + fileRndName + fileExtension, thumbPath);
            }
            #endregion

            #region 是否按照网站配置对图片进行水印处理
            if (isWaterMark)
            {
                WaterMark.AddWaterMark(m_ShowPath + fileRndName + fileExtension);
            }
            #endregion

            // The success callback and the message are registered under different keys, so both
            // scripts are sent. The success text also goes through the ErrMessage callback.
            GetScriptByModuleName(fileInfo);
            ReturnManage("上传成功！");
        }

        /// <summary>
        /// 检查文件路径中是否已经存在相同的文件名，如果有就新生名字
        /// </summary>
        /// <param name="FilePath">上传路径</param>
        /// <param name="FileName">初始文件名</param>
        /// <param name="FileExt">文件后缀</param>
        /// <param name="i">递归</param>
        /// <returns>新的文件名</returns>
        private string CheckFileExists(string FilePath, string FileName, string FileExt, int i)
        {
            // Each try appends the counter to the original name, not to the previous try. For
            // example, if "report" exists, "report1" is tried; if that exists too, "report2" is
            // tried.
            string fileName = FileName;

            if (i > 0)
            {
                fileName += i.ToString();
            }
            // i is 0 on the first call, so the first name tried is the unchanged original.
            i++;

            if (File.Exists(FilePath + fileName + FileExt))
            {
                return CheckFileExists(FilePath, FileName, FileExt, i);
            }

            return fileName;
        }
        /// <summary>
        /// 存储添加记录到后台　
        /// </summary> 
        private AttachFileInfo AddFileRecord(string fileExtension, string fileRndName, string showPath, long fileSize)
        {
            // The returned object is what GetScriptByModuleName reads Path, Size and Id from.
            AttachFileInfo attachfleInfo = new AttachFileInfo();
            attachfleInfo.Name = fileRndName + fileExtension;
            attachfleInfo.Path = showPath;
            attachfleInfo.Size = fileSize;
            attachfleInfo.UserName = PEContext.Current.Admin.UserName;
            // For example, ".pdf" gives the type "pdf文件".
            attachfleInfo.FileType = fileExtension.Replace(".", "") + "文件";//文件类型

            Files.Add(attachfleInfo);
            return attachfleInfo;
        }

        /// <summary>
        /// 执行Javascript方法，返回错误信息
        /// </summary> 
        private void ReturnManage(string manage)
        {
            // An empty message registers nothing.
            if (!string.IsNullOrEmpty(manage))
            {
                string strJavaScript;
                // An invalid or absent callback name falls back to "DealwithUpload".
                string ReturnJSFunction = RequestJSFunctionName("ReturnJSFunction");//返回的JS方法名字
                if (string.IsNullOrEmpty(ReturnJSFunction))
                {
                    ReturnJSFunction = "DealwithUpload";
                }

                StringBuilder sbScriptCode = new StringBuilder();
                sbScriptCode.Append("<script language=\"javascript\" type=\"text/javascript\">");
                // Calls the parent function named after the callback with "ErrMessage" appended,
                // for example parent.DealwithUploadErrMessage("...").
                sbScriptCode.Append("   parent." + ReturnJSFunction + "ErrMessage(\"" + EscapeJSString(manage) + "\");");
                sbScriptCode.Append("</script>");
                strJavaScript = sbScriptCode.ToString();

                // Registrations with the same type and key are ignored after the first, so only
                // the first message of a request reaches the page.
                this.Page.ClientScript.RegisterStartupScript(base.GetType(), ReturnJSFunction + "UpdateParent", strJavaScript);
            }
        }

        /// <summary>
        /// 执行Javascript方法，返回路径到表单
        /// </summary> 
        private void GetScriptByModuleName(AttachFileInfo fileInfo)
        {
            // Calls the parent callback with the path, size and id, and then the custom callback
            // with the same arguments if one was given.
            string ReturnJSFunction = RequestJSFunctionName("ReturnJSFunction");//返回的JS方法名字
            string CustomReturnJSFunction = RequestJSFunctionName("CustomReturnJSFunction");//返回的自定义JS方法名字
            if (string.IsNullOrEmpty(ReturnJSFunction))
            {
                ReturnJSFunction = "DealwithUpload";
            }

            StringBuilder sbScriptCode = new StringBuilder();
            sbScriptCode.Append("<script language=\"javascript\" type=\"text/javascript\">");
            // Only the path is escaped, because size and id are numbers rendered by ToString.
            sbScriptCode.Append("  parent." + ReturnJSFunction + "(\"" + EscapeJSString(fileInfo.Path) + "\",\"" + fileInfo.Size.ToString() + "\",\"" + fileInfo.Id.ToString() + "\");");
            if (!string.IsNullOrEmpty(CustomReturnJSFunction))
            {
                sbScriptCode.Append("  parent." + CustomReturnJSFunction + "(\"" + EscapeJSString(fileInfo.Path) + "\",\"" + fileInfo.Size.ToString() + "\",\"" + fileInfo.Id.ToString() + "\");");
            }
            sbScriptCode.Append("</script>");

            this.Page.ClientScript.RegisterStartupScript(base.GetType(), "UpdateParent", sbScriptCode.ToString());
        }

        /// <summary>
        /// 获取请求中的JS方法名字，不是合法标识符时返回空字符串
        /// </summary> 
        private string RequestJSFunctionName(string key)
        {
            // Accepts letters, "_" and "$" anywhere and digits after the first character. For
            // example, "cb1" passes, while "1cb" or "a.b" return an empty string, which callers
            // treat as absent.
            string name = RequestString(key);
            if (string.IsNullOrEmpty(name))
            {
                // A null or empty value is returned unchanged.
                return name;
            }
            name = name.Trim();
            for (int i = 0; i < name.Length; i++)
            {
                char c = name[i];
                if (!(c == '_' || c == '$' || char.IsLetter(c) || (i > 0 && char.IsDigit(c))))
                {
                    return string.Empty;
                }
            }
            return name;
        }

        /// <summary>
        /// 转义JS字符串中的字符
        /// </summary> 
        private static string EscapeJSString(string value)
        {
            // Makes text safe to place inside a double-quoted literal in a script block. Escaping
            // "<" and ">" keeps "</script>" from closing the block, and U+2028/U+2029 are escaped
            // because JavaScript treats them as line breaks.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\\\"); break;
                    // For example, He said "hi" becomes He said \"hi\".
                    case '"': sb.Append("\\\""); break;
                    case '\'': sb.Append("\\'"); break;
                    case '<': sb.Append("\\x3c"); break;
                    case '>': sb.Append("\\x3e"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\u2028': sb.Append("\\u2028"); break;
                    case '\u2029': sb.Append("\\u2029"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }


        /// <summary>
        /// 是否启用上传文件
        /// </summary> 
        public bool EnableUploadFiles
        {
            get
            {
                return SiteConfig.UploadFilesConfig.EnableUploadFiles;
            }
        }
        /// <summary>
        /// 上传参数：用户名、栏目编号、模块名称、模型编号、字段名
        /// </summary> 
        public string CustomParam
        {
            get
            {

                // The keys match what this page reads back: NodeId, ModuleName, ModelId and
                // FieldName in Page_Load, and UserNmae in the User naming rule.
                return string.Format("UserNmae={0}&NodeId={1}&ModuleName={2}&ModelId={3}&FieldName={4}", RequestString("username"), m_NodeId, m_ModuleName, m_ModelId, m_FieldName);
            }
        }
        /// <summary>
        /// 返回文件后缀名格式
        /// </summary> 
        public string FileExtArr
        {
            get
            {
                // Turns "jpg|gif" into ";*.jpg;*.gif" by prefixing a pipe and replacing each pipe.
                // A null list gives ";*.".
                string str = m_FileExtArr;
                str = "|" + str;
                return str.Replace("|", ";*.");
            }
        }
        /// <summary>
        /// 要执行的JS代码
        /// </summary> 
        public string ReturnJSFunction
        {
            get
            {
                // Returns the validated name without applying the "DealwithUpload" default.
                return RequestJSFunctionName("ReturnJSFunction");
            }
        }
        /// <summary>
        /// 返回的自定义JS代码
        /// </summary> 
        public string CustomReturnJSFunction
        {
            get
            {
                return RequestJSFunctionName("CustomReturnJSFunction");
            }
        }

        /// <summary>
        /// Always true.
        /// </summary>
        public bool IsAdminManage
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 设置JS变量
        /// </summary> 
        private void SetSilverlightScript()
        {
            // Defines page-level functions with the callback names that forward to the parent, so
            // script inside this page can call them directly.
            string ReturnJSFunction = RequestJSFunctionName("ReturnJSFunction");//返回的JS方法名字
            string CustomReturnJSFunction = RequestJSFunctionName("CustomReturnJSFunction");//返回的自定义JS方法名字
            if (string.IsNullOrEmpty(ReturnJSFunction))
            {
                ReturnJSFunction = "DealwithUpload";
            }

            StringBuilder sbScriptCode = new StringBuilder();
            sbScriptCode.Append("<script language=\"javascript\" type=\"text/javascript\">");
            sbScriptCode.Append("  function " + ReturnJSFunction + "(path,site,Id){return parent." + ReturnJSFunction.Trim() + " (path,site,Id);}");
            if (!string.IsNullOrEmpty(CustomReturnJSFunction))
            {
                sbScriptCode.Append("  function " + CustomReturnJSFunction + "(path,site,Id){return parent." + CustomReturnJSFunction.Trim() + " (path,site,Id);}");
            }
            sbScriptCode.Append("</script>");

            // A fixed key means this block is registered once per request.
            this.Page.ClientScript.RegisterStartupScript(base.GetType(), "SetSilverlightScript", sbScriptCode.ToString());
        }

        /// <summary>
        /// 是否启用Silverlight
        /// </summary> 
        private void IsUseSilverlight()
        {
            // With Silverlight off, the page shows the "Upload" element and hides
            // "silverlightControlHost" on load. Assigning window.onload replaces any earlier
            // handler.
            if (!m_IsUseSilverlight)
            {
                StringBuilder sbScriptCode = new StringBuilder();
                sbScriptCode.Append("<script language=\"javascript\" type=\"text/javascript\">");
                sbScriptCode.Append(" window.onload=function() {document.getElementById('Upload').style.display = '';document.getElementById('silverlightControlHost').style.display = 'none';}");
                sbScriptCode.Append("</script>");
                this.Page.ClientScript.RegisterStartupScript(base.GetType(), "IsUseSilverlight", sbScriptCode.ToString());
            }
            else
            {
                StringBuilder sbScriptCode = new StringBuilder();
                sbScriptCode.Append("<script language=\"javascript\" type=\"text/javascript\">");
                // addEventListener is used where available and attachEvent otherwise.
                // CheckSilverLight must be defined in the page's script by the time the load event
                // fires.
                sbScriptCode.Append(" if (window.addEventListener) {window.addEventListener('load', CheckSilverLight, false);}else {window.attachEvent('onload', CheckSilverLight);}");
                sbScriptCode.Append("</script>");
                this.Page.ClientScript.RegisterStartupScript(base.GetType(), "CCheckSilverLight", sbScriptCode.ToString());
            }
        }
    }
}
