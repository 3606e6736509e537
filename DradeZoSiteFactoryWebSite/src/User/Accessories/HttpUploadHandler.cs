/*
 * Receives a file upload, possibly sent in several chunks, checks the caller's upload rights, size
 * and extension, and appends the bytes to a per-session temporary file until the last chunk
 * arrives. ProcessRequest first decides whether an administrator, a logged-in member or the
 * anonymous group may upload and how much. Initialize and GetQueryStringParameters then load the
 * node, the model field settings and the chunk details from session and query string. On the last
 * chunk the file is moved to its final name, recorded through AddFileRecord, given a thumbnail and
 * optionally a watermark, and the client receives the path, thumbnail path and record id. All
 * state lives in instance fields, so one instance serves one request.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.SessionState;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.WebSite.User.Accessories
{
    /// <summary>
    /// Read-only session access is enough here: the session supplies the id used in the temp file
    /// name and an optional stored node id.
    /// </summary>
    public class HttpUploadHandler : IHttpHandler, IReadOnlySessionState, IRequiresSessionState
    {
        /// <summary>
        /// Relative upload folder from Nodes.UploadPathParse, set only when a node was found; it
        /// prefixes the recorded path, the thumbnail and the watermark target.
        /// </summary>
        string m_ShowPath;
        int m_NodeId;
        int m_ModelId;
        string m_FileExtArr;
        Model.Contents.NodeInfo m_NodeInfo;
        ModelInfo m_ModelInfo;
        string m_FieldName;
        bool m_Watermark;
        int m_PhotoSize;
        long m_FileLength;
        /// <summary>
        /// Suffix of the partial file that chunks are appended to until the last chunk renames it.
        /// </summary>
        string _tempExtension = "_temp";//文件续传扩展名
        HttpContext _httpContext = null;

        string _fileName;//文件名
        string _parameters;//参数
        bool _lastChunk;//是否为最后一块
        bool _firstChunk;//是否为第一块
        long _startByte;//分块偏移位置
        double _fileSize;//文件大小

        /// <summary>
        /// Name template from the model field settings or the site upload config; when empty, the
        /// random name is kept.
        /// </summary>
        string m_FileName;

        //上传处理
        public void ProcessRequest(HttpContext context)
        {
            _httpContext = context;

            #region 权限取得
            //获取当前用户信息，取得用户空间
            int userUploadSize = 0;
            // The checks run top to bottom. A site-wide switch comes first; administrators then
            // skip every user check and leave userUploadSize at 0; members need EnableUpload;
            // visitors fall back to the settings of group -2.
            if (!SiteConfig.SiteOption.EnableUploadFiles)
            {
                WriteErrorMsg(GetGlobalDynamicPage("User_MultiplePhotoUpload_ErrPurview"));
                return;
            }
            else if (!PEContext.Current.Admin.Identity.IsAuthenticated)
            {
                if (PEContext.Current.User.Identity.IsAuthenticated)
                {
                    if (!PEContext.Current.User.UserInfo.UserPurview.EnableUpload)
                    {
                        WriteErrorMsg(GetGlobalDynamicPage("User_FileUpload_ErrUploaPurview"));
                        return;
                    }
                    userUploadSize = PEContext.Current.User.UserInfo.UserPurview.UploadSize;
                }
                else
                {
                    // Anonymous visitors use the group with id -2; an empty setting, a null
                    // purview or a disabled upload flag each ends the request with its own
                    // message.
                    UserGroupsInfo ugi = UserGroups.GetUserGroupById(-2);
                    if (!string.IsNullOrEmpty(ugi.GroupSetting))
                    {
                        UserPurviewInfo up = UserGroups.GetGroupSetting(ugi.GroupSetting);
                        if (up.IsNull)
                        {
                            WriteErrorMsg(GetGlobalDynamicPage("User_FileUpload_ErrAnonymityPurview"));
                            return;
                        }
                        if (!up.EnableUpload)
                        {
                            WriteErrorMsg(GetGlobalDynamicPage("User_FileUpload_ErrAnonymityUploadPurview"));
                            return;
                        }
                        userUploadSize = up.UploadSize;
                    }
                    else
                    {
                        WriteErrorMsg(GetGlobalDynamicPage("User_FileUpload_ErrNoexistAnonymityUser"));
                        return;
                    }
                }
            }

            #endregion

            #region 参数预处理

            try
            {
                Initialize();
                GetQueryStringParameters();

                // Non-administrators are capped to the smaller of the field limit and their own
                // allowance: a field allowing 500 with a user allowance of 200 leaves 200.
                if (!PEContext.Current.Admin.Identity.IsAuthenticated)
                {
                    if (m_PhotoSize > userUploadSize)
                    {
                        m_PhotoSize = userUploadSize;
                    }
                }

                // m_PhotoSize times 1024 is compared with the client-declared filesize, so 200
                // allows a declared size up to 204800; the bytes actually received are checked
                // against the declared size after appending.
                if (_fileSize > m_PhotoSize * 1024)
                {
                    WriteErrorMsg(GetGlobalDynamicPage("User_MultiplePhotoUpload_UploadPurview").Replace("{$FileName}", _fileName).Replace("{$m_PhotoSize}", m_PhotoSize.ToString()));
                    return;
                }

                //检查文件类型
                string fileExtension = Path.GetExtension(_fileName).ToLower();
                // Path.GetExtension keeps the leading dot, as in .jpg; the dot is stripped only
                // for the list check and kept when building file names.
                if (!CheckFilePostfix(fileExtension.Replace(".", "")))
                {
                    WriteErrorMsg(GetGlobalDynamicPage("User_MultiplePhotoUpload_ErrFileType").Replace("{$FileName}", _fileName).Replace("{$m_FileExtArr}", m_FileExtArr));
                    return;
                }
                //生成随机文件名
                string fileRndName = DataSecurity.MakeFileRndName();

                //文件保存路径
                string uploadDir = VirtualPathUtility.AppendTrailingSlash(SiteConfig.SiteOption.UploadDir) + FileSavePath(_fileName);
                // Collapses any double slash produced by joining UploadDir with the node path.
                uploadDir = uploadDir.Replace("//", "/");

                // The folder is created when needed, and the returned value replaces uploadDir as
                // the base of both the final and temp paths.
                uploadDir = FileSystemObject.CreateFileFolder(uploadDir, HttpContext.Current);


                // With a name template, the placeholders are filled from the current time, the
                // original name without extension and a fresh random string; CheckFileExists then
                // adds a numeric suffix if that name is taken.
                if (!string.IsNullOrEmpty(m_FileName))
                {
                    // When the name has no dot, the whole name is used as the origin part.
                    string fileOrName = _fileName.Substring(0, _fileName.LastIndexOf(".") < 0 ? _fileName.Length : _fileName.LastIndexOf("."));//不含扩展名的文件名


                    fileRndName = m_FileName;
                    fileRndName = fileRndName.Replace("{$Year}", DateTime.Now.Year.ToString());
                    fileRndName = fileRndName.Replace("{$Month}", DateTime.Now.Month.ToString());
                    fileRndName = fileRndName.Replace("{$Day}", DateTime.Now.Day.ToString());
                    fileRndName = fileRndName.Replace("{$Hour}", DateTime.Now.Hour.ToString());
                    fileRndName = fileRndName.Replace("{$Minute}", DateTime.Now.Minute.ToString());
                    fileRndName = fileRndName.Replace("{$Second}", DateTime.Now.Second.ToString());
                    fileRndName = fileRndName.Replace("{$Origin}", fileOrName);
                    fileRndName = fileRndName.Replace("{$Random}", DataSecurity.MakeFileRndName());
                    fileRndName = CheckFileExists(uploadDir, fileRndName, fileExtension, 0);
                }

                string filePath = uploadDir + fileRndName + fileExtension;
                // The temp name joins the session id and the original file name, so successive
                // chunks of one file from one session append to the same temp file and other
                // sessions never share it.
                string filePathTemp = uploadDir + context.Session.SessionID + "_" + _fileName + _tempExtension;

                // Missing first and last parameters both default to true, so a request without
                // them is treated as a complete upload; on a first chunk, leftovers from an
                // earlier attempt are removed before appending.
                if (_firstChunk)
                {
                    //If this is the first time we are receiving this file, delete any old copies we may have
                    if (File.Exists(filePathTemp))
                        File.Delete(filePathTemp);

                    if (File.Exists(filePath))
                        File.Delete(filePath);
                }

                //Open the file stream
                using (FileStream fs = File.Open(filePathTemp, FileMode.Append))
                {
                    // FileMode.Append creates the temp file when absent and adds this chunk's body
                    // at its end, so chunks must arrive in order.
                    SaveFile(context.Request.InputStream, fs);
                    fs.Close();
                }
                // The accumulated temp file is compared with the declared filesize; exceeding it
                // deletes the partial file and reports the size error.
                if (new FileInfo(filePathTemp).Length > _fileSize)
                {
                    File.Delete(filePathTemp);
                    WriteErrorMsg(GetGlobalDynamicPage("User_MultiplePhotoUpload_UploadPurview").Replace("{$FileName}", _fileName).Replace("{$m_PhotoSize}", m_PhotoSize.ToString()));
                    return;
                }

                //Last chunk, rename file
                AttachFileInfo fileInfo;
                if (_lastChunk)
                {
                    // Only the last chunk turns the temp file into the final name; until then no
                    // attachment record exists.
                    File.Move(filePathTemp, filePath);

                    fileInfo = AddFileRecord(fileExtension, fileRndName);

                    //生成缩略图
                    Thumbs.GetThumbsPath(m_ShowPath + fileRndName + fileExtension, m_ShowPath + fileRndName + "_S" + fileExtension);

                    //加水印
                    if (m_Watermark)
                    {
                        //图片路径
                        WaterMark.AddWaterMark(m_ShowPath + fileRndName + fileExtension);
                    }
                    // The thumbnail path is the same name with _S before the extension, matching
                    // the target passed to Thumbs.GetThumbsPath.
                    FinishedFileUpload(fileInfo.Path, m_ShowPath + fileRndName + "_S" + fileExtension, fileInfo.Id);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a malformed boolean or number in the query string, ends
                // in an error response to the client.
                WriteErrorMsg(ex.Message);
            }
            #endregion
        }

        //参数预处理
        void Initialize()
        {
            // A node id stored in the session takes precedence over the NodeId request value.
            if (_httpContext.Session["DradeZo:NodeId"] != null)
            {
                m_NodeId = (int)_httpContext.Session["DradeZo:NodeId"];
            }
            else
            {
                m_NodeId = DataConverter.CLng(_httpContext.Request["NodeId"]);
            }
            m_ModelId = DataConverter.CLng(_httpContext.Request["ModelId"]);
            m_FieldName = _httpContext.Request.QueryString["FieldName"];
            if (m_NodeId > 0)
            {
                m_NodeInfo = Nodes.GetCacheNodeById(m_NodeId);
            }
            if (m_ModelId > 0)
            {
                m_ModelInfo = ModelManager.GetModelInfoById(m_ModelId);
            }
            // Field settings are read by position: 0 is the size limit, 1 the |-separated
            // extensions, 2 the watermark flag when present, and 3 the name template when present.
            if (m_ModelInfo != null && !string.IsNullOrEmpty(m_FieldName))
            {
                FieldInfo fi = Field.GetFieldInfoByFieldName(m_ModelId, m_FieldName);
                Collection<string> col = fi.Settings;
                m_PhotoSize = DataConverter.CLng(col[0]);//图片大小控制
                m_FileExtArr = col[1];//文件扩展名
                if (col.Count >= 3)
                {
                    m_Watermark = DataConverter.CBoolean(col[2]);
                }
                if (col.Count > 3)
                {
                    m_FileName = col[3];
                }
            }
            else
            {
                // Without a model field, only the name template is taken, from the site upload
                // configuration.
                m_FileName = SiteConfig.UploadFilesConfig.UploadFileName;
            }
            // Falls back to a list of common image extensions when no field setting supplied one.
            if (string.IsNullOrEmpty(m_FileExtArr))
            {
                m_FileExtArr = "gif|png|jpeg|jpg|gif|bmp";
            }
        }

        void GetQueryStringParameters()
        {
            _fileSize = Convert.ToDouble(_httpContext.Request.QueryString["filesize"]);//文件大小
            _fileName = (string)_httpContext.Request.QueryString["file"];//文件名
            if (!string.IsNullOrEmpty(_fileName))
            {
                // Backslashes become slashes so that only the last path segment remains:
                // C:\pics\a.jpg becomes a.jpg.
                _fileName = Path.GetFileName(_fileName.Replace('\\', '/'));
            }
            _parameters = (string)_httpContext.Request.QueryString["param"];//参数
            // bool.Parse accepts only true or false, ignoring case; other values throw and are
            // caught in ProcessRequest.
            _lastChunk = string.IsNullOrEmpty(_httpContext.Request.QueryString["last"]) || bool.Parse(_httpContext.Request.QueryString["last"]);//最后一块
            _firstChunk = string.IsNullOrEmpty(_httpContext.Request.QueryString["first"]) || bool.Parse(_httpContext.Request.QueryString["first"]);//第一块
            // The offset defaults to 0 when missing.
            _startByte = string.IsNullOrEmpty(_httpContext.Request.QueryString["offset"]) ? 0 : long.Parse(_httpContext.Request.QueryString["offset"]);//分块从0开始
        }

        #region 文件处理
        /// <summary>
        /// 保存文件 
        /// </summary>
        void SaveFile(Stream stream, FileStream fs)
        {
            byte[] buffer = new byte[4096];
            int bytesRead;

            // Copies the request body in 4096-byte reads until Read returns 0 at the end of the
            // stream.
            while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) != 0)
            {
                fs.Write(buffer, 0, bytesRead);
            }
            m_FileLength += stream.Length;
        }

        /// <summary>
        /// 输出文件返回路径
        /// </summary>
        protected virtual void FinishedFileUpload(string path, string thumbPaht, int attachFileId)
        {
            _httpContext.Response.Clear();
            // The success response is three values joined by ||: file path, thumbnail path and
            // attachment id.
            _httpContext.Response.Write(string.Format("{0}||{1}||{2}", path, thumbPaht, attachFileId));
        }

        /// <summary>
        /// 检查文件是否存在
        /// </summary>
        string CheckFileExists(string FilePath, string FileName, string FileExt, int i)
        {
            // Searches recursively for a free name: i of 0 tries the name itself, then name1,
            // name2 and so on; with photo and photo1 taken it returns photo2.
            string fileName = FileName;
            if (i > 0)
            {
                fileName += i.ToString();
            }
            i += 1;
            if (File.Exists(FilePath + fileName + FileExt))
            {
                return CheckFileExists(FilePath, FileName, FileExt, i);
            }
            return fileName;
        }
        /// <summary>
        /// 保存路径
        /// </summary>
        string FileSavePath(string fileName)
        {
            string uploadDir = "";
            // Returns an empty relative path when no node was found or uploads are disabled, and
            // m_ShowPath is then left unset.
            if (m_NodeInfo != null && SiteConfig.SiteOption.EnableUploadFiles)
            {
                uploadDir = Nodes.UploadPathParse(m_NodeInfo, fileName);//上传目录转换
                m_ShowPath = uploadDir;
            }
            return uploadDir;
        }

        /// <summary>
        /// 用户上传文件扩展名检测函数,判断扩展名是否允许上传
        /// </summary>
        bool CheckFilePostfix(string fileExtension)
        {
            // Matches the extension without its dot against the |-separated list, both lowercased.
            return StringHelper.FoundCharInArr(m_FileExtArr.ToLower(), fileExtension.ToLower(), "|");
        }

        /// <summary>
        /// 添加附件记录，然后文件大小以及文件地址
        /// </summary>
        AttachFileInfo AddFileRecord(string fileExtension, string fileRndName)
        {
            AttachFileInfo fi = new AttachFileInfo();
            fi.Name = fileRndName + fileExtension;
            fi.Path = m_ShowPath + fileRndName + fileExtension;

            // The saved file is located as application root plus UploadDir plus the relative path,
            // so the recorded size is that of the bytes actually on disk.
            FileInfo info = new FileInfo(Path.Combine(_httpContext.Request.PhysicalApplicationPath,
                                                      VirtualPathUtility.AppendTrailingSlash(
                                                          SiteConfig.SiteOption.UploadDir)
                                                      + fi.Path));
            // The length is cast to int for the record.
            fi.Size = (int)info.Length;
            fi.UserName = PEContext.Current.User.UserName;//当前会员名
            fi.FileType = fileExtension.Replace(".", "") + "文件";
            Files.Add(fi);
            return fi;
        }
        #endregion

        #region 语言包加载
        /// <summary>
        /// 获取语言包
        /// </summary>
        private string GetGlobalDynamicPage(string resourceKey)
        {
            string msg = (string)HttpContext.GetGlobalResourceObject("DynamicPageResources", resourceKey,
                                                                     CultureInfo.CurrentCulture);

            // A missing resource becomes an empty string, so the Replace calls on messages never
            // receive null.
            if (msg == null)
                msg = String.Empty;
            return msg;
        }
        #endregion

        /// <summary>
        /// Error handler: errors are sent to the client with content type "error"
        /// </summary>
        void WriteErrorMsg(string msg)
        {
            // The request body is closed before the message is written, so no more of the rejected
            // upload is read.
            _httpContext.Request.InputStream.Close();
            _httpContext.Response.ContentType = "error";
            _httpContext.Response.Write(msg);
        }

        #region IHttpHandler Members

        public bool IsReusable
        {
            // Returns false because the handler keeps per-request state in instance fields.
            get { return false; }
        }

        #endregion
    }
}
