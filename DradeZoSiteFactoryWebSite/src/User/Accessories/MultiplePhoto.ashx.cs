/*
 * Accepts a file upload that may arrive as one request or as several chunk requests, and stores it
 * under the site's upload folder. ProcessRequest first checks upload permission for
 * administrators, logged-in members or anonymous visitors. Initialize then takes the size limit,
 * allowed extensions and naming template from the model field's settings or from site upload
 * config for the module, and GetQueryStringParameters reads the chunk details. Each chunk is
 * appended to a shared temporary file, and on the last chunk the file gets its final name and an
 * attachment record, optionally a watermark and thumbnail, and the response "path||thumb||id".
 * Initialize and GetQueryStringParameters must run before FileSavePath, which sets m_ShowPath for
 * every later step.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Enumerations;
using System.IO;
using System.Web.SessionState;
using System.Collections.ObjectModel;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll;
using System.Globalization;
namespace DradeZo.SiteFactory.WebSite.User.Accessories
{
    /// <summary>
    /// MultiplePhoto 的摘要说明
    /// </summary>

    public class HttpUploadHandler : IHttpHandler, IReadOnlySessionState, IRequiresSessionState
    {
        /// <summary>
        /// Folder path relative to the upload directory, set only by FileSavePath; when no branch
        /// there matches it stays null and string concatenation treats it as empty.
        /// </summary>
        private string m_ShowPath;
        /// <summary>
        /// 节点ID
        /// </summary>
        private int m_NodeId;
        /// <summary>
        /// 模型ID
        /// </summary>
        private int m_ModelId;
        /// <summary>
        /// 上传类型
        /// </summary>
        private string m_FileExtArr;
        /// <summary>
        /// Loaded only when the node id is positive; FileSavePath uses it as the fallback source of
        /// the save folder.
        /// </summary>
        private NodeInfo m_NodeInfo;
        /// <summary>
        /// 模型信息
        /// </summary>
        private ModelInfo m_ModelInfo;
        /// <summary>
        /// 字段名称
        /// </summary>
        private string m_FieldName;
        /// <summary>
        /// 是否开启水印
        /// </summary>
        private bool m_Watermark;
        /// <summary>
        /// 上传大小
        /// </summary>
        private double m_PhotoSize;
        /// <summary>
        /// 上传文件大小
        /// </summary>
        private long m_FileLength;

        /// <summary>
        /// Per-request context; IsReusable is false, so this and the other instance fields are not
        /// shared between requests.
        /// </summary>
        private HttpContext _httpContext;
        /// <summary>
        /// Suffix of the partial file that chunks are appended to before it is renamed on the last
        /// chunk.
        /// </summary>
        private string _tempExtension = "_temp";
        private string _fileName;
        private string _parameters;
        private bool _lastChunk, _firstChunk;
        private long _startByte;
        /// <summary>
        /// Declared total size from the "filesize" query value; every size check compares against
        /// this, not against the bytes of a single chunk.
        /// </summary>
        private double _fileSize;
        /// <summary>
        /// Naming template with {$Year}, {$Origin}, {$Random} and similar placeholders; when empty,
        /// a generated random name is used instead.
        /// </summary>
        private string m_FileName;
        /// <summary>
        /// 模块名
        /// </summary>
        private string m_ModuleName;
        /// <summary>
        /// 是否生成缩略图
        /// </summary>
        private bool m_thumb;

        /// <summary>
        /// Order matters: permission checks, then settings, then size and extension checks, then
        /// appending the chunk, and only on the last chunk renaming and recording. Every failure
        /// writes through WriteErrorMsg and returns without writing a file.
        /// </summary>
        public void ProcessRequest(HttpContext context)
        {
            _httpContext = context;
            int UserUploadSize = 0;
            // With uploads disabled site-wide, nobody can upload, administrators included.
            if (!SiteConfig.UploadFilesConfig.EnableUploadFiles)
            {
                WriteErrorMsg(Resources.DynamicPageResources.User_MultiplePhotoUpload_ErrPurview);
                return;
            }
            // UserUploadSize stays 0 for administrators, which is harmless because the clamp below
            // is skipped for them.
            if (!PEContext.Current.Admin.Identity.IsAuthenticated)//管理员无需验证权限
            {
                if (PEContext.Current.User.Identity.IsAuthenticated)//检查登录会员权限
                {
                    if (!PEContext.Current.User.UserInfo.UserPurview.EnableUpload)
                    {
                        WriteErrorMsg(Resources.DynamicPageResources.User_FileUpload_ErrUploaPurview);
                        return;
                    }
                    UserUploadSize = PEContext.Current.User.UserInfo.UserPurview.UploadSize;
                }
                else//检查匿名权限
                {
                    // Visitors who are not logged in get their upload rights from the settings
                    // stored on user group -2; missing settings are reported as an error.
                    UserGroupsInfo usergroupinfo = DradeZo.SiteFactory.Bll.UserManage.UserGroups.GetUserGroupById(-2);
                    if (!string.IsNullOrEmpty(usergroupinfo.GroupSetting))
                    {
                        UserPurviewInfo NewUserPurview = Bll.UserManage.UserGroups.GetGroupSetting(usergroupinfo.GroupSetting);
                        if (NewUserPurview.IsNull)
                        {
                            WriteErrorMsg(Resources.DynamicPageResources.User_FileUpload_ErrAnonymityPurview);
                            return;
                        }
                        if (!NewUserPurview.EnableUpload)
                        {
                            WriteErrorMsg(Resources.DynamicPageResources.User_FileUpload_ErrAnonymityUploadPurview);
                            return;
                        }
                        UserUploadSize = NewUserPurview.UploadSize;
                    }
                    else
                    {
                        WriteErrorMsg(Resources.DynamicPageResources.User_FileUpload_ErrNoexistAnonymityUser);
                        return;
                    }
                }
            }
            // Exceptions from any later step, such as an unparsable "first" or "last" value or a
            // failing file operation, are turned into an error message by the catch below.
            try
            {
                Initialize();
                GetQueryStringParameters();
                if (!PEContext.Current.Admin.Identity.IsAuthenticated)
                {
                    // The smaller limit wins: a field allowing 4096 and a member allowed 1024
                    // gives 1024.
                    if (m_PhotoSize > UserUploadSize)
                    {
                        m_PhotoSize = UserUploadSize;
                    }
                }
                // The limit is multiplied by 1024 before comparing with the declared size; a limit
                // of 2048 accepts a declared size up to 2,097,152.
                if (_fileSize > m_PhotoSize * 1024)
                {
                    WriteErrorMsg(Resources.DynamicPageResources.User_MultiplePhotoUpload_UploadPurview.Replace("{$FileName}", _fileName).Replace("{$m_PhotoSize}", m_PhotoSize.ToString()));
                    return;
                }

                // Lower-cased and including the dot, for example ".jpg"; a name without an
                // extension yields an empty string.
                string FileExtension = Path.GetExtension(_fileName).ToLower();
                string pstrCheckStr = "asp|asa|aspx|asmx|axd|cdx|cer|php|php2|php3|php4|php5|shtml|shtm|jsp|cgi"; //禁止类型
                // This fixed list is checked before the configured list, so these extensions are
                // refused even if a field's settings allow them.
                if (StringHelper.FoundCharInArr(pstrCheckStr, FileExtension.Replace(".", ""), "|")){
                    WriteErrorMsg("上传文件类型不对！不能上传危险类型！");
                    return;
                }
                if (!CheckFilePostfix(FileExtension.Replace(".", "")))
                {
                    WriteErrorMsg(Resources.DynamicPageResources.User_MultiplePhotoUpload_ErrFileType.Replace("{$FileName}", _fileName).Replace("{$m_FileExtArr}", m_FileExtArr));
                    return;
                }
                // For these two modules the shop's watermark setting replaces whatever Initialize
                // derived from the field.
                if (string.Compare(m_ModuleName, "ProductStyle", StringComparison.OrdinalIgnoreCase) == 0 || string.Compare(m_ModuleName, "ProductMultiplePhoto", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    m_Watermark = SiteConfig.ShopConfig.IsWatermark;
                }
                string uploadDir = VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir);
                string FilePath = uploadDir + FileSavePath();
                FilePath = FilePath.Replace("//", "/");
                // The returned path is the one used for every later file operation in this
                // request.
                FilePath = FileSystemObject.CreateFileFolder(FilePath, HttpContext.Current);

                string UploadFile = string.Empty;
                // The temporary name is built from the user name, the original name without dots
                // and the declared size, so every chunk of the same upload lands in the same file;
                // for user u1 sending a.jpg of 5000 bytes it ends in "u1ajpg5000_temp".
                if (PEContext.Current.User.Identity.IsAuthenticated)
                {
                    UploadFile = FilePath + PEContext.Current.User.UserName + _fileName.Replace(".", "") + _fileSize.ToString() + _tempExtension;
                }
                else
                {
                    UploadFile = FilePath + _fileName.Replace(".", "") + _fileSize.ToString() + _tempExtension;
                }
                // A new upload starts from an empty file, discarding leftovers of an earlier
                // attempt with the same name and size.
                if (_firstChunk && File.Exists(UploadFile))//检查是否已经存在相同的文件
                {
                    File.Delete(UploadFile);
                }
                // Before appending, refuse a temporary file that already holds more than the
                // declared total.
                if (File.Exists(UploadFile))
                {
                    FileInfo file = new FileInfo(UploadFile);
                    if (file.Length > _fileSize)
                    {
                        WriteErrorMsg(Resources.DynamicPageResources.User_MultiplePhotoUpload_UploadPurview.Replace("{$FileName}", _fileName).Replace("{$m_PhotoSize}", m_PhotoSize.ToString()));
                        return;
                    }

                }
                // Append mode creates the file when it is missing, so chunks are added in the
                // order the requests arrive.
                using (FileStream fs = File.Open(UploadFile, FileMode.Append))
                {
                    SaveFile(context.Request.InputStream, fs);
                    fs.Close();
                }
                // After appending, a file larger than the declared size is removed, so a body
                // bigger than announced is not kept.
                if (new FileInfo(UploadFile).Length > _fileSize)//写入的内容超过声明的文件大小
                {
                    File.Delete(UploadFile);
                    WriteErrorMsg(Resources.DynamicPageResources.User_MultiplePhotoUpload_UploadPurview.Replace("{$FileName}", _fileName).Replace("{$m_PhotoSize}", m_PhotoSize.ToString()));
                    return;
                }
                // "last" defaults to true when absent, so a single request without chunk
                // parameters is finished at once.
                if (_lastChunk)
                {
                    string FileRndName = DataSecurity.MakeFileRndName();//文件真实名称

                    // For the User module the final name is the MD5 of the user name, and the
                    // first earlier file with that name and any allowed extension is deleted so
                    // the new upload replaces it.
                    if (string.Compare(m_ModuleName, "User", StringComparison.OrdinalIgnoreCase) == 0)//删除旧的头像
                    {
                        FileRndName = StringHelper.MD5(PEContext.Current.User.UserName);
                        string[] UploadTypeArr = m_FileExtArr.Split('|');
                        foreach (string type in UploadTypeArr)
                        {
                            if (File.Exists(FilePath + FileRndName + "." + type))
                            {
                                File.Delete(FilePath + FileRndName + "." + type);
                                break;
                            }
                        }

                    }
                    // A configured template overrides both the random name and the MD5 name chosen
                    // above.
                    if (!string.IsNullOrEmpty(m_FileName))
                    {

                        // Strips only the last extension: "photo.v2.jpg" becomes "photo.v2", and
                        // {$Origin} then removes the remaining dots to give "photov2".
                        string nFileName = _fileName.Substring(0, _fileName.LastIndexOf(".") < 0 ? _fileName.Length : _fileName.LastIndexOf("."));
                        FileRndName = m_FileName;
                        // Date parts are not zero-padded, so March gives "3" rather than "03".
                        FileRndName = FileRndName.Replace("{$Year}", DateTime.Now.Year.ToString());

                        FileRndName = FileRndName.Replace("{$Month}", DateTime.Now.Month.ToString());
                        FileRndName = FileRndName.Replace("{$Day}", DateTime.Now.Day.ToString());
                        FileRndName = FileRndName.Replace("{$Hour}", DateTime.Now.Hour.ToString());
                        FileRndName = FileRndName.Replace("{$Minute}", DateTime.Now.Minute.ToString());
                        FileRndName = FileRndName.Replace("{$Second}", DateTime.Now.Second.ToString());
                        FileRndName = FileRndName.Replace("{$Origin}", nFileName.Replace(".", ""));
                        FileRndName = FileRndName.Replace("{$Random}", DataSecurity.MakeFileRndName());
                        // Templated names never overwrite: a numeric suffix is added until the
                        // name is unused.
                        FileRndName = CheckFileExists(FilePath, FileRndName, FileExtension, 0);
                    }
                    string fileName = FilePath + FileRndName + FileExtension;
                    // Only random or MD5 names can reach an existing file here, because templated
                    // names were made unique above.
                    if (File.Exists(fileName))//删除相同的文件
                    {
                        File.Delete(fileName);
                    }

                    File.Move(UploadFile, fileName);
                    // The record is added after the move because AddFileRecord reads the size of
                    // the final file from disk.
                    AttachFileInfo AddFile = AddFileRecord(FileExtension, FileRndName);
                    if (m_Watermark)
                    {
                        // Watermark and thumbnail use the path relative to the upload directory,
                        // matching the path stored in the record.
                        WaterMark.AddWaterMark(m_ShowPath + FileRndName + FileExtension);
                    }
                    if (m_thumb)
                    {
                        Thumbs.GetThumbsPath(m_ShowPath + FileRndName + FileExtension, m_ShowPath + FileRndName + "_S" + FileExtension);
                    }
                    // The thumbnail path is reported even when no thumbnail was made, so the
                    // client always receives three fields.
                    FinishedFileUpload(AddFile.Path, m_ShowPath + FileRndName + "_S" + FileExtension, AddFile.Id);
                }
            }
            catch (Exception ex)
            {
                // Only the exception message goes back to the client, through the same error
                // format as the checks above.
                WriteErrorMsg(ex.Message);
            }
        }

        /// <summary>
        /// The node id in the session takes precedence over the one in the request. Values are read
        /// from both the query string and the general request collection, depending on the setting.
        /// </summary>
        private void Initialize()
        {
            if (_httpContext.Session["DradeZo:NodeId"] != null)
                m_NodeId = (int)_httpContext.Session["DradeZo:NodeId"];
            else
                m_NodeId = DataConverter.CLng(_httpContext.Request["NodeId"]);
            m_ModelId = DataConverter.CLng(_httpContext.Request["ModelId"]);
            m_FieldName = _httpContext.Request.QueryString["FieldName"];
            m_ModuleName = _httpContext.Request.QueryString["ModuleName"];
            if (m_NodeId > 0)
            {
                m_NodeInfo = Bll.Contents.Nodes.GetCacheNodeById(m_NodeId);
            }
            if (m_ModelId > 0)
                m_ModelInfo = Bll.CommonModel.ModelManager.GetModelInfoById(m_ModelId);
            // Field settings are positional and the positions differ per field type; other field
            // types leave the limit at 0 and the extension list empty until the default below.
            if ((m_ModelInfo != null) && !m_ModelInfo.IsNull && !string.IsNullOrEmpty(m_FieldName))
            {
                FieldInfo finfo = Bll.CommonModel.Field.GetFieldInfoByFieldName(m_ModelId, m_FieldName);
                if (!finfo.IsNull)
                {
                    Collection<string> FieldRestrictions = finfo.Settings;
                    switch (finfo.FieldType)
                    {
                        case FieldType.Image://单图
                            m_PhotoSize = DataConverter.CLng(FieldRestrictions[1]);
                            m_thumb = DataConverter.CBoolean(FieldRestrictions[5]);
                            m_FileExtArr = FieldRestrictions[2];
                            // Count checks guard only the optional template; the lower positions
                            // are read without a check.
                            if (FieldRestrictions.Count > 8)
                                m_FileName = FieldRestrictions[8];
                            break;
                        case FieldType.File://文件
                            m_PhotoSize = DataConverter.CLng(FieldRestrictions[0]);
                            m_FileExtArr = FieldRestrictions[1];
                            if (FieldRestrictions.Count > 5)
                                m_FileName = FieldRestrictions[5];
                            break;
                        case FieldType.MultiplePhoto://多图
                            m_PhotoSize = DataConverter.CLng(FieldRestrictions[0]);
                            m_FileExtArr = FieldRestrictions[1];
                            // Multiple-photo fields always produce thumbnails, and their watermark
                            // flag sits at position 2 when present.
                            m_thumb = true;
                            if (FieldRestrictions.Count > 3)
                            {
                                m_FileName = FieldRestrictions[3];
                            }
                            if (FieldRestrictions.Count >= 3)
                            {
                                m_Watermark = DataConverter.CBoolean(FieldRestrictions[2]);
                            }
                            break;
                    }
                }
            }
            else
            {
                // Without a usable model field, the module name selects the allowed extensions,
                // while the template and maximum size come from the site-wide upload config.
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
                    case "message":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.MessageAttachFileType;
                        break;
                    case "email":
                        m_FileExtArr = SiteConfig.UploadFilesConfig.EmailAttachFileType;
                        break;
                }
                m_FileName = SiteConfig.UploadFilesConfig.UploadFileName;
                m_PhotoSize = SiteConfig.UploadFilesConfig.UploadFileMaxSize;
            }
            // Used when neither the field nor the module supplied a list.
            if (string.IsNullOrEmpty(m_FileExtArr))
                m_FileExtArr = "gif|png|jpeg|jpg|gif|bmp";
        }

        private void GetQueryStringParameters()
        {
            _fileSize = Convert.ToDouble(_httpContext.Request.QueryString["filesize"]);
            _fileName = Path.GetFileName(_httpContext.Request.QueryString["file"]);
            _parameters = _httpContext.Request.QueryString["param"];

            _lastChunk = string.IsNullOrEmpty(_httpContext.Request.QueryString["last"]) ? true : bool.Parse(_httpContext.Request.QueryString["last"]);
            _firstChunk = string.IsNullOrEmpty(_httpContext.Request.QueryString["first"]) ? true : bool.Parse(_httpContext.Request.QueryString["first"]);
            _startByte = string.IsNullOrEmpty(_httpContext.Request.QueryString["offset"]) ? 0 : long.Parse(_httpContext.Request.QueryString["offset"]);
        }


        /// <summary>
        /// Copies the request body in 4096-byte blocks until Read returns 0, so the whole body of
        /// this chunk is appended.
        /// </summary>
        private void SaveFile(Stream stream, FileStream fs)
        {
            byte[] buffer = new byte[4096];
            int bytesRead;
            while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) != 0)
            {
                fs.Write(buffer, 0, bytesRead);
            }
            m_FileLength += stream.Length;
        }

        /// <summary>
        /// Clears anything already buffered and writes path, thumbnail path and attachment id
        /// separated by "||"; derived handlers can override this to change the reply.
        /// </summary>
        protected virtual void FinishedFileUpload(string path, string thumbPaht, int attachFileId)
        {
            _httpContext.Response.Clear();
            _httpContext.Response.Write(string.Format("{0}||{1}||{2}", path, thumbPaht, attachFileId));

        }
        /// <summary>
        /// 判断文件是否存在相同的文件名
        /// </summary>
        /// <param name="FilePath"></param>
        /// <param name="FileName"></param>
        /// <param name="FileExt"></param>
        /// <returns></returns>
        private string CheckFileExists(string FilePath, string FileName, string FileExt, int i)
        {
            // Tries the base name first and then the base name with 1, 2 and so on appended; with
            // img.jpg and img1.jpg present, "img" and ".jpg" give "img2".
            string nextFileName = FileName;
            if (i > 0)
                nextFileName += i.ToString();
            i++;
            if (File.Exists(FilePath + nextFileName + FileExt))
                return CheckFileExists(FilePath, FileName, FileExt, i);
            else
                return nextFileName;
        }
        /// <summary>
        /// 文件保存路径
        /// </summary>
        /// <returns></returns>
        private string FileSavePath()
        {
            // Module names are compared case-insensitively in a fixed order, and each match sets
            // m_ShowPath to the configured folder plus "/". Other modules, including ProductStyle,
            // use the node's upload path when a node was loaded and otherwise an empty path, which
            // saves directly in the upload directory.
            string filePath = "";
            if (string.Compare(m_ModuleName, "ADZone", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filePath = SiteConfig.UploadFilesConfig.AdzoneFilePath + "/";
                m_ShowPath = filePath;
            }
            else if (string.Compare(m_ModuleName, "Author", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filePath = SiteConfig.UploadFilesConfig.AuthorFilePath + "/";
                m_ShowPath = filePath;
            }
            else if (string.Compare(m_ModuleName, "Source", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filePath = SiteConfig.UploadFilesConfig.SourceFilePath + "/";
                m_ShowPath = filePath;
            }
            else if (string.Compare(m_ModuleName, "Trademark", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filePath = SiteConfig.UploadFilesConfig.TrademarkFilePath + "/";
                m_ShowPath = filePath;
            }
            else if (string.Compare(m_ModuleName, "Producer", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filePath = SiteConfig.UploadFilesConfig.ProducerFilePath + "/";
                m_ShowPath = filePath;
            }
            else if (string.Compare(m_ModuleName, "User", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filePath = SiteConfig.UploadFilesConfig.UserFilePath + "/";
                m_ShowPath = filePath;
            }
            else if (string.Compare(m_ModuleName, "Resume", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filePath = SiteConfig.UploadFilesConfig.ResumeFilePath + "/";
                m_ShowPath = filePath;
            }
            else if (string.Compare(m_ModuleName, "Organization", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filePath = SiteConfig.UploadFilesConfig.OrganizationFilePath + "/";
                m_ShowPath = filePath;
            }
            else if (string.Compare(m_ModuleName, "Message", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filePath = SiteConfig.UploadFilesConfig.MessageAttachFilePath + "/";
                m_ShowPath = filePath;
            }
            else if (string.Compare(m_ModuleName, "Email", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filePath = SiteConfig.UploadFilesConfig.EmailAttachFilePath + "/";
                m_ShowPath = filePath;
            }
            else if (string.Compare(m_ModuleName, "Shop", StringComparison.OrdinalIgnoreCase) == 0)
            {
                filePath = SiteConfig.UploadFilesConfig.ShopFilePath + "/";
                m_ShowPath = filePath;
            }
            else if (m_NodeInfo != null && SiteConfig.UploadFilesConfig.EnableUploadFiles)
            {
                filePath = Bll.Contents.Nodes.UploadPathParse(m_NodeInfo, _fileName);
                m_ShowPath = filePath;
            }
            return filePath;
        }
        /// <summary>
        /// 检查文件的类型后缀是否合法
        /// </summary>
        /// <param name="fileExtension">文件后缀名数组</param>
        /// <returns></returns>
        private bool CheckFilePostfix(string fileExtension)
        {
            // Both sides are lower-cased, so "JPG" in the settings accepts ".jpg"; the list is
            // passed to StringHelper.FoundCharInArr with "|" as separator.
            return StringHelper.FoundCharInArr(m_FileExtArr.ToLower(), fileExtension.ToLower(), "|");
        }
        /// <summary>
        /// 添加数据表项
        /// </summary>
        /// <returns></returns>
        private AttachFileInfo AddFileRecord(string fileExtension, string fileRndName)
        {
            // The size is read from the moved file at application root plus upload directory plus
            // the relative path and cast to int; the stored path is relative to the upload
            // directory.
            AttachFileInfo addAttachFile = new AttachFileInfo();
            addAttachFile.Name = (fileRndName) + fileExtension;//文件名称
            addAttachFile.Path = m_ShowPath + fileRndName + fileExtension;//文件路径
            FileInfo file = new FileInfo(Path.Combine(_httpContext.Request.PhysicalApplicationPath, VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir) + addAttachFile.Path));
            // The file type text is the extension without its dot followed by a fixed suffix, for
            // example "jpg" plus that suffix.
            addAttachFile.Size = (int)file.Length;//文件大小
            addAttachFile.UserName = PEContext.Current.User.UserName;//操作用户
            addAttachFile.FileType = fileExtension.Replace(".", "") + "文件";//类型(*.jpg图片)
            Bll.Accessories.Files.Add(addAttachFile);
            return addAttachFile;
        }
        /// <summary>
        /// 获取资源语言包
        /// </summary>
        /// <param name="resourceKey"></param>
        /// <returns></returns>
        private string GetGlobalDynamicPage(string resourceKey)
        {
            // Missing resource keys give an empty string instead of null.
            string value = (string)HttpContext.GetGlobalResourceObject("DynamicPageResources", resourceKey, CultureInfo.CurrentCulture);
            if (value == null)
            {
                value = string.Empty;
            }
            return value;
        }
        /// <summary>
        /// 输出错误信息
        /// </summary>
        /// <param name="msg"></param>
        private void WriteErrorMsg(string msg)
        {
            // Closing the input stream stops reading the rest of the body; the "error" content
            // type is how the client tells a failure from the "path||thumb||id" reply. The
            // response is not ended here, so callers return right after.
            _httpContext.Request.InputStream.Close();
            _httpContext.Response.ContentType = "error";
            _httpContext.Response.Write(msg);
        }

        /// <summary>
        /// False makes ASP.NET create a new handler per request, which the per-request fields above
        /// depend on.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
