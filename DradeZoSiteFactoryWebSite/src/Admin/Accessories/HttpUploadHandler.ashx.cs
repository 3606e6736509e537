/*
 * Receives a file from a logged-in administrator and writes it under the configured upload folder.
 * The file may arrive in one request or be split into chunks over several requests. ProcessRequest
 * runs the checks, then Initialize picks the size limit, allowed extensions, naming rule and
 * thumbnail and watermark flags, from the model field's settings or from the module name.
 * GetQueryStringParameters then reads the file name, declared size and chunk flags. Each chunk is
 * appended to a temporary file whose name comes from the admin, file name and size, so every
 * request for the same upload finds the same file. On the last chunk the file is renamed, recorded
 * through AddFileRecord, optionally thumbnailed and watermarked, and its path, thumbnail path and
 * record id are written back.
 */
using System;
using System.Web;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.Framework.Common;
using System.IO;
using SiteConfig = DradeZo.Framework.Components.SiteConfig;

namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
    /// <summary>
    ///     用于文件分块上传的异步上传处理程序.
    ///     通过获取上传到服务器的请求流，然后保存到硬盘上；
    /// </summary>
    public class HttpUploadHandler : IHttpHandler
    {
        #region 临时文件后缀名

        /// <summary>
        ///     分块上传时未完成文件使用的临时后缀名，文件上传结束后还原为原后缀的文件
        /// </summary>
        private readonly string _tempExtension = "_temp";

        #endregion

        #region 是否可重用

        /// <summary>
        ///     处理程序实例不可重用
        /// </summary>
        public bool IsReusable
        {
            // Returns false so each request gets its own instance. This matters because the
            // context, the parsed parameters and the settings are all kept in instance fields.
            get { return false; }
        }

        #endregion

        #region 处理http请求

        /// <summary>
        /// Folder path relative to the upload root, set only by FileSavePath. It is prefixed to the
        /// stored record path and to the thumbnail and watermark paths, so FileSavePath must run
        /// before those are built.
        /// </summary>
        private string m_ShowPath;
        private int m_NodeId;
        private int m_ModelId;
        /// <summary>
        /// Allowed extensions without dots, separated by pipes, e.g. "jpg|png". Falls back to an
        /// image list at the end of Initialize when nothing set it.
        /// </summary>
        private string m_FileExtArr;
        private NodeInfo m_NodeInfo;
        private ModelInfo m_ModelInfo;
        private string m_FieldName;
        /// <summary>
        /// Whether the saved file gets a watermark. Set from MultiplePhoto field settings; for the
        /// ProductStyle and ProductMultiplePhoto modules ProcessRequest replaces it with the shop
        /// configuration value.
        /// </summary>
        private bool m_Watermark;
        /// <summary>
        /// Size limit in kilobytes, since ProcessRequest compares the declared byte size with this
        /// value times 1024. It stays 0 when a model field is given but yields no settings, and
        /// then any upload whose declared size is above 0 is rejected.
        /// </summary>
        private double m_PhotoSize;
        private long m_FileLength = 0;
        private HttpContext _httpContext;
        //文件名称
        private string _fileName;
        //额外参数
        private string _parameters;
        //判断此次上传是否上传文件的最后
        private bool _lastChunk;
        //判断此次上传是否是文件上传的开始
        private bool _firstChunk;
        //上传文件一起开始数据位移量
        private long _startByte;
        //文件的大小比特
        private double _fileSize;
        /// <summary>
        /// 上传文件的名称规则
        /// </summary>
        private string m_FileName;
        private string m_ModuleName;
        /// <summary>
        /// Set from File field settings, and always true for MultiplePhoto fields. When true, the
        /// last chunk creates an "_S" thumbnail next to the saved file.
        /// </summary>
        private bool m_thumb;
        /// <summary>
        /// 处理客户端的http请求
        /// </summary>
        /// <param name="context"></param>
        public void ProcessRequest(HttpContext context)
        {
            // Stored first so WriteErrorMsg can respond even for the login and configuration
            // checks that follow.
            _httpContext = context;
            if (!PEContext.Current.Admin.Identity.IsAuthenticated)
            {
                WriteErrorMsg("请先登录管理员.");
                return;
            }
            if (!SiteConfig.UploadFilesConfig.EnableUploadFiles)
            {
                WriteErrorMsg("权限错误：你当前的网站没有开启上传功能，请检查你的网站配置。");
                return;
            }

            try
            {
                // Initialize fills the limits and allowed types, and GetQueryStringParameters then
                // reads this request's file name, declared size and chunk flags. A parse failure
                // in either, such as a first or last value that is not a boolean, lands in the
                // catch below and is sent back as an error message.
                Initialize();
                GetQueryStringParameters();

                // Uses the size the client declares, not the bytes received. For example, a 300 KB
                // limit allows a declared size up to 307200 bytes. The bytes actually written are
                // checked again after each chunk is appended.
                if (_fileSize > m_PhotoSize * 1024)
                {
                    WriteErrorMsg("文件" + _fileName + "请上传小于" + m_PhotoSize + "KB的文件.");
                    return;
                }
                string extension = Path.GetExtension(_fileName).ToLower();
                // Server-script extensions are refused before the allowed list is consulted, so
                // they stay blocked even if a configured list contains them.
                string AutomaticExtendName = "asp|asa|aspx|asmx|axd|cdx|cer|php|php2|php3|php4|php5|shtml|shtm|jsp|cgi";
                if (StringHelper.FoundCharInArr(AutomaticExtendName, extension.Replace(".", ""), "|"))
                {
                    WriteErrorMsg("上传文件类型不对！不能上传危险类型！");
                    return;
                }
                // The extension is compared without its dot, case-insensitively, against
                // m_FileExtArr.
                if (!CheckFilePostfix(extension.Replace(".", "")))
                {
                    WriteErrorMsg("文件" + _fileName + "上传文件类型不对！必须上传" + m_FileExtArr + "的后缀名.");
                    return;
                }

                // For these two modules the shop-wide watermark setting replaces whatever
                // Initialize chose.
                if (String.Compare(m_ModuleName, "ProductStyle", StringComparison.OrdinalIgnoreCase) == 0 || String.Compare(m_ModuleName, "ProductMultiplePhoto", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    m_Watermark = SiteConfig.ShopConfig.IsWatermark;
                }

                // FileSavePath also sets m_ShowPath as a side effect. The root gets a trailing
                // slash before the module path is added, and any "//" is then collapsed, so
                // exactly one separator remains when the configured pieces already carry slashes.
                string filePath = VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir) + FileSavePath();
                filePath = filePath.Replace("//", "/");
                // The returned path is the folder used for every file name below.
                filePath = FileSystemObject.CreateFileFolder(filePath, HttpContext.Current);

                //不同客户端的文件随机名称在这里生成；filePath是路径=>xxx/xxx/
                //先生成路径名称；再讲路径附加到相对路径上去；
                //路径 + 管理员名 + 去掉点的文件名 + 文件大小 + 临时后缀名

                string curFullName = filePath + PEContext.Current.Admin.AdminName + _fileName.Replace(".", "") + _fileSize + _tempExtension;

                //如果第一块至删除之前生成的文件；有可能存在同一个管理员批量上传同一种格式名称的时候；之前没有正确的保存之前生成的路径；
                if (_firstChunk && File.Exists(curFullName))
                {
                    File.Delete(curFullName);
                }
                //如果文件存在，这断点续传至此判断
                if (File.Exists(curFullName))
                {
                    FileInfo info = new FileInfo(curFullName);
                    //已写入的内容超过声明的文件大小
                    if (info.Length > _fileSize)
                    {
                        WriteErrorMsg("文件" + _fileName + "请上传小于" + m_PhotoSize + "KB的文件.");
                        return;
                    }
                }
                // FileMode.Append creates the file if it is missing and writes at its end, so
                // chunks are stored in the order they arrive.
                using (FileStream fs = File.Open(curFullName, FileMode.Append))
                {
                    SaveFile(context.Request.InputStream, fs);
                    fs.Close();
                }
                if (new FileInfo(curFullName).Length > _fileSize)//已写入的内容超过声明的文件大小
                {
                    // The oversized partial file is removed so a retry starts from an empty file.
                    File.Delete(curFullName);
                    WriteErrorMsg("文件" + _fileName + "请上传小于" + m_PhotoSize + "KB的文件.");
                    return;
                }

                // Only the last chunk turns the temporary file into a final file. Earlier chunks
                // end here without writing any response body.
                if (_lastChunk)
                {
                    // The default final name is random; the User module and a naming rule below
                    // can replace it.
                    string FileRndName = DataSecurity.MakeFileRndName();
                    //如果文件是头像上传到用户自己的目录里去
                    if (String.Compare(m_ModuleName, "User", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // Avatar uploads are named with the MD5 of the request's UserNmae value,
                        // so a user's new upload replaces the old one. The loop deletes the first
                        // existing file with that name under any allowed extension.
                        FileRndName = StringHelper.MD5(_httpContext.Request["UserNmae"]);
                        string[] extName = m_FileExtArr.Split('|');
                        foreach (string strName in extName)
                        {
                            if (File.Exists(filePath + FileRndName + "." + strName))
                            {
                                File.Delete(filePath + FileRndName + "." + strName);
                                break;
                            }
                        }
                    }
                    // A naming rule, when set, overrides both the random name and the User name.
                    // Its tokens are filled from the current time, the original name without its
                    // extension or dots, and a fresh random name. Example: rule "{$Origin}_{$Day}"
                    // for "my.photo.jpg" on day 5 gives "myphoto_5".
                    if (!String.IsNullOrEmpty(m_FileName))
                    {
                        string fileOriginName = _fileName.Substring(0, _fileName.LastIndexOf(".") < 0 ? _fileName.Length : _fileName.LastIndexOf("."));
                        FileRndName = m_FileName;
                        FileRndName = FileRndName.Replace("{$Year}", DateTime.Now.Year.ToString());
                        FileRndName = FileRndName.Replace("{$Month}", DateTime.Now.Month.ToString());
                        FileRndName = FileRndName.Replace("{$Day}", DateTime.Now.Day.ToString());
                        FileRndName = FileRndName.Replace("{$Hour}", DateTime.Now.Hour.ToString());
                        FileRndName = FileRndName.Replace("{$Minute}", DateTime.Now.Minute.ToString());
                        FileRndName = FileRndName.Replace("{$Second}", DateTime.Now.Second.ToString());
                        FileRndName = FileRndName.Replace("{$Origin}", fileOriginName.Replace(".", ""));
                        FileRndName = FileRndName.Replace("{$Random}", DataSecurity.MakeFileRndName());
                        // CheckFileExists appends 1, 2, and so on until no file with that name and
                        // extension exists in the folder.
                        FileRndName = CheckFileExists(filePath, FileRndName, extension, 0);
                    }

                    // extension was lowercased and keeps its dot, so the final file always has a
                    // lowercase extension.
                    string finalFullName = filePath + FileRndName + extension;

                    // A file already at the target, which the random or User name can produce, is
                    // removed first because File.Move refuses to overwrite.
                    if (File.Exists(finalFullName))
                    {
                        File.Delete(finalFullName);
                    }
                    File.Move(curFullName, finalFullName);

                    // The record stores m_ShowPath plus the name, a path relative to the upload
                    // root.
                    AttachFileInfo attachInfo = AddFileRecord(extension, FileRndName);
                    if (m_thumb)
                    {
                        // Thumbnail and watermark are given the m_ShowPath-based path, the same
                        // form as the one stored in the record.
                        Thumbs.GetThumbsPath(m_ShowPath + FileRndName + extension, m_ShowPath + FileRndName + "_S" + extension);
                    }
                    if (m_Watermark)
                    {
                        WaterMark.AddWaterMark(m_ShowPath + FileRndName + extension);
                    }
                    // The thumbnail path is reported even when no thumbnail was made.
                    FinishedFileUpload(attachInfo.Path, m_ShowPath + FileRndName + "_S" + extension, attachInfo.Id);
                }
            }
            catch (Exception ex)
            {
                // File system errors, parse errors and database errors all come back through the
                // same error response.
                WriteErrorMsg(ex.Message);
            }
        }

        /// <summary>
        /// Reads the node id, model id, field name and module name from the request and derives the
        /// upload settings from them. The field-settings branch runs only when the model exists and
        /// a field name is given; otherwise the module name chooses the allowed types, and the
        /// site-wide naming rule and size limit apply. A field that is not found, or whose type is
        /// not one of the three handled, leaves the size limit at 0 and the naming rule empty.
        /// </summary>
        private void Initialize()
        {
            m_NodeId = DataConverter.CLng(_httpContext.Request["NodeId"]);
            m_ModelId = DataConverter.CLng(_httpContext.Request["ModelId"]);
            m_FieldName = _httpContext.Request.QueryString["FieldName"] ?? "";
            m_ModuleName = _httpContext.Request.QueryString["ModuleName"] ?? "";
            if (m_NodeId > 0)
            {
                m_NodeInfo = Nodes.GetCacheNodeById(m_NodeId);
            }
            if (m_ModelId > 0)
            {
                m_ModelInfo = ModelManager.GetModelInfoById(m_ModelId);
            }
            if (m_ModelInfo != null && !String.IsNullOrEmpty(m_FieldName))
            {
                FieldInfo fieldInfo = Field.GetFieldInfoByFieldName(m_ModelId, m_FieldName);
                if (fieldInfo != null)
                {
                    // Settings are read by position, and each field type keeps its values in
                    // different slots. Optional trailing slots are read only when the list is long
                    // enough.
                    var splitList = fieldInfo.Settings;
                    FieldType fType = fieldInfo.FieldType;
                    switch (fType)
                    {
                        case FieldType.File:
                            {
                                // File fields: slot 1 is the size limit, 2 the extensions, 5 the
                                // thumbnail flag and 8 the naming rule.
                                m_PhotoSize = DataConverter.CLng(splitList[1]);
                                m_thumb = DataConverter.CBoolean(splitList[5]);
                                m_FileExtArr = splitList[2];
                                if (splitList.Count > 8)
                                {
                                    m_FileName = splitList[8];
                                }
                                break;
                            }
                        case FieldType.Image:
                            {
                                // Image fields: slot 0 is the size limit, 1 the extensions and 5
                                // the naming rule; no thumbnail is made.
                                m_PhotoSize = DataConverter.CLng(splitList[0]);
                                m_FileExtArr = splitList[1];
                                if (splitList.Count > 5)
                                {
                                    m_FileName = splitList[5];
                                }
                                break;
                            }
                        case FieldType.MultiplePhoto:
                            {
                                // Multiple photos always get thumbnails. Slot 2 is the watermark
                                // flag and slot 3 the naming rule.
                                m_PhotoSize = DataConverter.CLng(splitList[0]);
                                m_FileExtArr = splitList[1];
                                m_thumb = true;
                                if (splitList.Count > 3)
                                {
                                    m_FileName = splitList[3];
                                }
                                if (splitList.Count >= 3)
                                {
                                    m_Watermark = DataConverter.CBoolean(splitList[2]);
                                }
                                break;
                            }
                    }
                }
            }
            else
            {
                // Module names are matched in lowercase. An unknown name leaves m_FileExtArr
                // empty, so the default list below applies.
                switch (m_ModuleName.ToLower())
                {
                    case "adzone":
                        {
                            m_FileExtArr = SiteConfig.UploadFilesConfig.AdzoneFileType;
                            break;
                        }
                    case "author": m_FileExtArr = SiteConfig.UploadFilesConfig.AuthorFileType; break;
                    case "source": m_FileExtArr = SiteConfig.UploadFilesConfig.SourceFileType; break;
                    case "trademark":
                        {
                            m_FileExtArr = SiteConfig.UploadFilesConfig.TrademarkFileType;
                            break;
                        }
                    case "producer": m_FileExtArr = SiteConfig.UploadFilesConfig.ProducerFileType; break;
                    case "shop": m_FileExtArr = SiteConfig.UploadFilesConfig.ShopFileType; break;
                    case "user": m_FileExtArr = SiteConfig.UploadFilesConfig.UserFileType; break;
                    case "resume": m_FileExtArr = SiteConfig.UploadFilesConfig.ResumeFileType; break;
                    case "organization":
                        {
                            m_FileExtArr = SiteConfig.UploadFilesConfig.OrganizationFileType;
                            break;
                        }
                    case "productstyle":
                        {
                            m_FileExtArr = SiteConfig.UploadFilesConfig.ProductstyleFileType;
                            break;
                        }
                    case "productmultiplephoto":
                        {
                            m_FileExtArr = SiteConfig.UploadFilesConfig.ProductmultiplephotoFileType;
                            break;
                        }
                    case "message":
                        {
                            m_FileExtArr = SiteConfig.UploadFilesConfig.MessageAttachFileType;
                            break;
                        }
                    case "email": m_FileExtArr = SiteConfig.UploadFilesConfig.EmailAttachFileType; break;
                }
                // These two settings apply to every module, whichever case matched.
                m_FileName = SiteConfig.UploadFilesConfig.UploadFileName;
                m_PhotoSize = SiteConfig.UploadFilesConfig.UploadFileMaxSize;
            }
            if (string.IsNullOrEmpty(m_FileExtArr))
            {
                // Fallback image list for any path that set no list or an empty one.
                m_FileExtArr = "gif|png|jpeg|jpg|gif|bmp";
            }
        }

        /// <summary>
        ///     从http请求中获取必须的信息参数
        /// </summary>
        private void GetQueryStringParameters()
        {
            _fileSize = Convert.ToDouble(_httpContext.Request.QueryString["filesize"]);
            _fileName = _httpContext.Request.QueryString["file"];
            _parameters = _httpContext.Request.QueryString["param"];

            //如果last为空则视为true，否则解析其值
            _lastChunk = string.IsNullOrEmpty(_httpContext.Request.QueryString["last"]) || bool.Parse(_httpContext.Request.QueryString["last"]);

            //如果first为空则视为true，否则解析其值
            _firstChunk = string.IsNullOrEmpty(_httpContext.Request.QueryString["first"]) || bool.Parse(_httpContext.Request.QueryString["first"]);

            // 注意可能是0
            _startByte = string.IsNullOrEmpty(_httpContext.Request.QueryString["offset"])
                   ? 0
                   : long.Parse(_httpContext.Request.QueryString["offset"]);
        }
        #endregion

        /// <summary>
        ///     保存文件
        /// </summary>
        /// <param name="stream">文件文件流，包含文件内容</param>
        /// <param name="fs"></param>
        private void SaveFile(Stream stream, FileStream fs)
        {
            // Copies the request body into the file 4096 bytes at a time until Read returns 0. The
            // caller opened the file for append, so each chunk lands after the previous one.
            var buffer = new Byte[4096];
            int bytesRead;
            while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) != 0)
            {
                fs.Write(buffer, 0, bytesRead);
            }
            m_FileLength += stream.Length;
        }

        /// <summary>
        ///     上传完成时显示.
        /// </summary>
        /// <param name="path">上传完毕之后的地址路径.</param>
        /// <param name="thumbPaht"></param>
        /// <param name="attachFileId">附件编号.</param>
        protected virtual void FinishedFileUpload(string path, string thumbPaht, int attachFileId)
        {
            // Clears anything already buffered, then writes the path, thumbnail path and
            // attachment id separated by double pipes. It is virtual, so a subclass can change
            // this response.
            _httpContext.Response.Clear();
            _httpContext.Response.Write(string.Format("{0}||{1}||{2}", path, thumbPaht, attachFileId));
        }

        /// <summary>
        /// Searches recursively for a free name: attempt i uses FileName plus i, with no number
        /// when i is 0. Example: if "pic.jpg" and "pic1.jpg" exist, calls run with i = 0, 1 and 2
        /// and return "pic2".
        /// </summary>
        private string CheckFileExists(string FilePath, string FileName, string FileExt, int i)
        {
            string candidateName = FileName;
            if (i > 0)
            {
                candidateName += i.ToString();
            }
            i += 1;

            if (File.Exists(FilePath + candidateName + FileExt))
            {
                return CheckFileExists(FilePath, FileName, FileExt, i);
            }

            return candidateName;
        }

        /// <summary>
        /// Maps the module name, case-insensitively, to its configured folder plus "/", and stores
        /// the same value in m_ShowPath. ProductStyle and ProductMultiplePhoto are not listed, so
        /// they fall through to the node branch. With no match and no node the result is empty and
        /// m_ShowPath is left unset, which string concatenation treats as empty.
        /// </summary>
        private string FileSavePath()
        {
            string FileSavePath = "";
            if (String.Compare(m_ModuleName, "ADZone", StringComparison.OrdinalIgnoreCase) == 0)
            {
                FileSavePath = SiteConfig.UploadFilesConfig.AdzoneFilePath + "/";
                m_ShowPath = FileSavePath;
            }
            else if (String.Compare(m_ModuleName, "Author", StringComparison.OrdinalIgnoreCase) == 0)
            {
                FileSavePath = SiteConfig.UploadFilesConfig.AuthorFilePath + "/";
                m_ShowPath = FileSavePath;
            }
            else if (String.Compare(m_ModuleName, "Source", StringComparison.OrdinalIgnoreCase) == 0)
            {
                FileSavePath = SiteConfig.UploadFilesConfig.SourceFilePath + "/";
                m_ShowPath = FileSavePath;
            }
            else if (String.Compare(m_ModuleName, "Trademark", StringComparison.OrdinalIgnoreCase) == 0)
            {
                FileSavePath = SiteConfig.UploadFilesConfig.TrademarkFilePath + "/";
                m_ShowPath = FileSavePath;
            }
            else if (String.Compare(m_ModuleName, "Producer", StringComparison.OrdinalIgnoreCase) == 0)
            {
                FileSavePath = SiteConfig.UploadFilesConfig.ProducerFilePath + "/";
                m_ShowPath = FileSavePath;
            }
            else if (String.Compare(m_ModuleName, "User", StringComparison.OrdinalIgnoreCase) == 0)
            {
                FileSavePath = SiteConfig.UploadFilesConfig.UserFilePath + "/";
                m_ShowPath = FileSavePath;
            }
            else if (String.Compare(m_ModuleName, "Resume", StringComparison.OrdinalIgnoreCase) == 0)
            {
                FileSavePath = SiteConfig.UploadFilesConfig.ResumeFilePath + "/";
                m_ShowPath = FileSavePath;
            }
            else if (String.Compare(m_ModuleName, "Organization", StringComparison.OrdinalIgnoreCase) == 0)
            {
                FileSavePath = SiteConfig.UploadFilesConfig.OrganizationFilePath + "/";
                m_ShowPath = FileSavePath;
            }
            else if (String.Compare(m_ModuleName, "Message", StringComparison.OrdinalIgnoreCase) == 0)
            {
                FileSavePath = SiteConfig.UploadFilesConfig.MessageAttachFilePath + "/";
                m_ShowPath = FileSavePath;
            }
            else if (String.Compare(m_ModuleName, "Email", StringComparison.OrdinalIgnoreCase) == 0)
            {
                FileSavePath = SiteConfig.UploadFilesConfig.EmailAttachFilePath + "/";
                m_ShowPath = FileSavePath;
            }
            else if (String.Compare(m_ModuleName, "Shop", StringComparison.OrdinalIgnoreCase) == 0)
            {
                FileSavePath = SiteConfig.UploadFilesConfig.ShopFilePath + "/";
                m_ShowPath = FileSavePath;
            }
            else if (m_NodeInfo != null && SiteConfig.UploadFilesConfig.EnableUploadFiles)
            {
                // Passes _fileName, so GetQueryStringParameters must have run before this.
                FileSavePath = Nodes.UploadPathParse(m_NodeInfo, _fileName);
                m_ShowPath = FileSavePath;
            }
            return FileSavePath;
        }

        /// <summary>
        /// Case-insensitive lookup of an extension without its dot in the pipe-separated
        /// m_FileExtArr.
        /// </summary>
        private bool CheckFilePostfix(string fileExtension)
        {
            return DradeZo.Framework.Common.StringHelper.FoundCharInArr(m_FileExtArr.ToLower(), fileExtension.ToLower(), "|");
        }

        /// <summary>
        /// Builds and saves the attachment record. Size is the declared size, not the bytes
        /// written. FileType is the extension without its dot followed by "文件", e.g. "jpg文件".
        /// </summary>
        private AttachFileInfo AddFileRecord(string fileExtension, string fileRndName)
        {
            AttachFileInfo uploadFiles = new AttachFileInfo();
            uploadFiles.Name = fileRndName + fileExtension;
            uploadFiles.Path = m_ShowPath + fileRndName + fileExtension;
            uploadFiles.Size = (long)_fileSize;
            uploadFiles.UserName = PEContext.Current.Admin.UserName;
            uploadFiles.FileType = fileExtension.Replace(".", "") + "文件";
            Files.Add(uploadFiles);

            return uploadFiles;
        }

        /// <summary>
        /// Closes the request stream so no more of the body is read, sets the content type "error",
        /// and writes the message. Output already written is not cleared.
        /// </summary>
        private void WriteErrorMsg(string msg)
        {
            _httpContext.Request.InputStream.Close();
            _httpContext.Response.ContentType = "error";
            _httpContext.Response.Write(msg);
        }

        /// <summary>
        /// Looks up a key in the DynamicPageResources global resources for the current culture.
        /// Returns an empty string when the key is absent.
        /// </summary>
        private string GetGlobalDynamicPage(String resourceKey)
        {
            string resourceText = (String)HttpContext.GetGlobalResourceObject("DynamicPageResources", resourceKey, System.Globalization.CultureInfo.CurrentCulture);
            if (resourceText == null)
                resourceText = String.Empty;
            return resourceText;
        }
    }
}
