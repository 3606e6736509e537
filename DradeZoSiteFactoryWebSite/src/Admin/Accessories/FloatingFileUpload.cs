/*
 * Handles an administrator's file upload, sent as one request or as a series of chunk requests,
 * and writes each chunk into a temporary file in the upload folder. ProcessRequest checks the
 * login and the site switch, then loads limits from the model field or the site upload settings
 * (Initialize) and reads the chunk details from the query string. It then picks a file name,
 * appends the request body to "<name><ext>_temp" and, on the last chunk, renames the file, records
 * it as an attachment, makes a thumbnail and an optional watermark, and writes back
 * "path||thumb||id". The file name chosen on the first chunk is kept in session so that later
 * chunks write to the same file.
 */
using System;
using System.IO;
using System.Web;

using System.Web.SessionState;
using System.Web.UI.WebControls;

using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
    /// <summary>
    /// 浮动刷新的文件上传组件,使用于上传小文件或无进度条显示的方式
    /// </summary>
    public class FloatingFileUpload : FileUpload
    {
}
/// <summary>
/// Implements IRequiresSessionState so that context.Session is available; the chunk file name is
/// kept there between requests.
/// </summary>
public class HttpUploadHandler: IHttpHandler, IRequiresSessionState{
        public void ProcessRequest(HttpContext context)
        {
            // Stored first because Initialize, the parameter reader and WriteErrorMsg all read
            // _httpContext.
            _httpContext = context;
            // These two checks sit outside the try block, so they only ever produce their fixed
            // messages.
            if (!PEContext.Current.Admin.Identity.IsAuthenticated)
            {
                WriteErrorMsg("请先登录管理员.");
                return;
            }
            //用配置文件控制是否能上传文档
            if (!SiteConfig.SiteOption.EnableUploadFiles)
            {
                WriteErrorMsg("权限错误：你当前的网站没有开启上传功能，请检查你的网站配置。");
                return;             
            }
            try
            {
                // Initialize sets m_PhotoSize and m_FileExtArr and GetQueryStringParameters sets
                // _fileSize and _fileName, so both must run before the checks below.
                Initialize();
                GetQueryStringParameters();

                // m_PhotoSize is in KB and filesize is in bytes; for example, a 500 KB limit
                // allows up to 512000 bytes, so a declared filesize of 600000 is rejected.
                if (this._fileSize > this.m_PhotoSize * 1024) //判断是否大于上传规定文件大小
                {
                    WriteErrorMsg("文件" + this._fileName + "请上传小于" + this.m_PhotoSize + "KB的文件.");
                    return;
                }
                // The extension keeps its leading dot (".jpg"), and the dot is stripped only for
                // the allowed-list check.
                string fileExtension = Path.GetExtension(_fileName).ToLower();
                if (!this.CheckFilePostfix(fileExtension.Replace(".", "")))
                {
                    WriteErrorMsg("文件" + this._fileName + "上传文件类型不对！必须上传" + this.m_FileExtArr + "的后缀名.");
                    return;
                }
                string RndFileName = DataSecurity.MakeFileRndName();

                // When there is no node, FileSavePath returns "", so the path is just the upload
                // directory with one trailing slash; any "//" left by joining the two parts is
                // collapsed.
                string UploadPath = VirtualPathUtility.AppendTrailingSlash(SiteConfig.SiteOption.UploadDir) + FileSavePath(_fileName);//上传路径
                UploadPath = UploadPath.Replace("//", "/");//替换中间两斜杠的情况
                // The value returned by CreateFileFolder replaces UploadPath, and every later file
                // operation uses it.
                UploadPath = FileSystemObject.CreateFileFolder(UploadPath, HttpContext.Current); //创建文件



                // Without a naming rule, the name from MakeFileRndName is used as it is and no
                // collision check is made.
                if (!string.IsNullOrEmpty(m_FileName)) //按自定义文件名规则生成文件名
                {
                    // Cuts at the last dot, so "cat.photo.png" gives "cat.photo", and a name with
                    // no dot is kept whole.
                    string sOriginalName = _fileName.Substring(0, _fileName.LastIndexOf(".") < 0 ? _fileName.Length : _fileName.LastIndexOf(".")); //原文件名
                    RndFileName = m_FileName;
                    // The date and time values are not zero-padded, so March becomes "3", not
                    // "03".
                    RndFileName = RndFileName.Replace("{$Year}", DateTime.Now.Year.ToString());
                    RndFileName = RndFileName.Replace("{$Month}", DateTime.Now.Month.ToString());
                    RndFileName = RndFileName.Replace("{$Day}", DateTime.Now.Day.ToString());
                    RndFileName = RndFileName.Replace("{$Hour}", DateTime.Now.Hour.ToString());
                    RndFileName = RndFileName.Replace("{$Minute}", DateTime.Now.Minute.ToString());
                    RndFileName = RndFileName.Replace("{$Second}", DateTime.Now.Second.ToString());
                    RndFileName = RndFileName.Replace("{$Origin}", sOriginalName);
                    RndFileName = RndFileName.Replace("{$Random}", DataSecurity.MakeFileRndName());

                    // The extension is passed separately so that the existence test checks the
                    // full name, while the returned name has no extension.
                    RndFileName = CheckFileExists(UploadPath, RndFileName, fileExtension, 0); //检测文件存在性
                }
                // The key joins the folder and the client's file name, so two uploads of the same
                // name into the same folder in one session share this key.
                string chunkKey = "HttpUploadHandler_" + UploadPath + _fileName;
                // Only the first chunk stores its name; later chunks discard the name they just
                // built and take the stored one, because a random or counter-based name would
                // differ on every request.
                if (_firstChunk)
                {
                    context.Session[chunkKey] = RndFileName;
                }
                else if (context.Session[chunkKey] != null)
                {
                    RndFileName = (string)context.Session[chunkKey];
                }
                string relativeFileName = UploadPath + RndFileName + fileExtension;
                string tempFileName = relativeFileName + _tempExtension;


                // A first chunk removes any leftover temporary or final file with this name, so
                // appending starts from an empty file.
                if (_firstChunk)
                {
                    if (File.Exists(tempFileName))
                    {
                        File.Delete(tempFileName);
                    }
                    if (File.Exists(relativeFileName))
                    {
                        File.Delete(relativeFileName);
                    }
                }



                // FileMode.Append creates the temporary file if it does not exist, and each
                // chunk's body is added at the end in arrival order.
                using (var fs = File.Open(tempFileName, FileMode.Append))
                {
                    SaveFile(context.Request.InputStream, fs);
                    fs.Close();
                }
                // The declared filesize is also an upper bound on the bytes gathered so far, so a
                // temporary file that grows past it is deleted.
                if (new FileInfo(tempFileName).Length > this._fileSize)
                {
                    File.Delete(tempFileName);
                    WriteErrorMsg("文件" + this._fileName + "请上传小于" + this.m_PhotoSize + "KB的文件.");
                    return;
                }

                // The "last" flag defaults to true, so a request with no chunk flags is treated as
                // a whole file that is both first and last.
                if (_lastChunk)
                {
                    // Renames file to proper file name when complete
                    File.Move(tempFileName, relativeFileName);
                    // The session key is removed once the file is final, so a later upload of the
                    // same name starts fresh.
                    context.Session.Remove(chunkKey);
                    var attachFile = AddFileRecord(fileExtension, RndFileName); //记录附件

                    // The thumbnail path is the stored name with "_S" inserted before the
                    // extension, built from m_ShowPath and not from UploadPath.
                    Thumbs.GetThumbsPath(this.m_ShowPath + RndFileName + fileExtension, this.m_ShowPath + RndFileName + "_S" + fileExtension); //生成缩略图

                    if (this.m_Watermark) //根据后台配置加入水印
                    {
                        WaterMark.AddWaterMark(this.m_ShowPath + RndFileName + fileExtension); //加入水印
                    }

                    // The thumbnail path passed here is the same one built for
                    // Thumbs.GetThumbsPath above.
                    FinishedFileUpload(attachFile.Path, this.m_ShowPath + RndFileName + "_S" + fileExtension, attachFile.Id); //上传成功
                }
            }
            catch (Exception ex)
            {
                // Any exception from the steps above, including a parse error on the query flags,
                // is returned to the client as its message text.
                WriteErrorMsg(ex.Message);
            }
        }
        #region 文件上传类，用于进度条显示的处理 WriteTime:2007.04.20 10:28
        /// <summary>
        /// Set only by FileSavePath when a node is present; the attachment record, thumbnail and
        /// watermark paths all start with it.
        /// </summary>
        private string m_ShowPath;
        private int m_NodeId;
        private int m_ModelId;
        private string m_FileExtArr;
        private NodeInfo m_NodeInfo;
        private Model.CommonModel.ModelInfo m_ModelInfo;
        private string m_FieldName;
        private bool m_Watermark;
        private int m_PhotoSize;
        private long m_FileLength;
        private HttpContext _httpContext; //上下文对象
        /// <summary>
        /// Appended to the final relative file name to make the name of the file that chunks are
        /// written to.
        /// </summary>
        private string _tempExtension = "_temp";
        private string _fileName; //获取上传文件名
        private string _parameters;
        private bool _lastChunk;
        private bool _firstChunk;
        private long _startByte;
        /// <summary>
        /// The size the client declares in bytes, read from the "filesize" query value; it is used
        /// both for the KB limit and as the stored attachment size.
        /// </summary>
        private double _fileSize;
        /// <summary>
        /// The naming rule with {$...} placeholders, taken from the fourth field setting or from
        /// the site upload settings.
        /// </summary>
        private string m_FileName;

        #region 条件检测部分


        /// <summary>
        /// Limits come from the model field when both ModelId and FieldName are given; otherwise
        /// they come from the site upload settings.
        /// </summary>
        private void Initialize()
        {
            m_NodeId = DataConverter.CLng(_httpContext.Request["NodeId"]);
            m_ModelId = DataConverter.CLng(_httpContext.Request["ModelId"]);
            m_FieldName = _httpContext.Request.QueryString["FieldName"];//字段名

            if (m_NodeId > 0)
            {
                m_NodeInfo = Nodes.GetCacheNodeById(m_NodeId);
            }

            if (m_ModelId > 0)
            {
                m_ModelInfo = Bll.CommonModel.ModelManager.GetModelInfoById(m_ModelId); //当前模型或节点对象
            }

            // If FieldName is given but ModelId is 0 or unknown, m_ModelInfo stays null and the
            // site settings are used instead.
            if (m_ModelInfo != null && !string.IsNullOrEmpty(m_FieldName)) //如果模型编号大于0，是上传模型签名字段时调用，需要考虑模型中字段配置信息
            {
                var field = Bll.CommonModel.Field.GetFieldInfoByFieldName(m_ModelId, m_FieldName); //获取字段信息
                var values = field.Settings;//字段扩展属性
                // The field settings are read by position: 0 is the size in KB, 1 the allowed
                // extensions, 2 the watermark flag and 3 the naming rule.
                m_PhotoSize = DataConverter.CLng(values[0]);
                m_FileExtArr = values[1];
                // Watermark and naming rule are read only when the settings have enough entries;
                // otherwise m_Watermark stays false and m_FileName stays null.
                if (values.Count >= 3)
                {
                    m_Watermark = DataConverter.CBoolean(values[2]);
                }
                if (values.Count > 3)
                {
                    m_FileName = values[3];
                }
            }
            else
            {
                // The site-settings branch never sets m_FileExtArr, so the image list below always
                // applies in that case.
                m_FileName = SiteConfig.UploadFilesConfig.UploadFileName;
                m_PhotoSize = SiteConfig.UploadFilesConfig.UploadFileMaxSize;
            }

            // The list is pipe-separated and has no dots, which matches how CheckFilePostfix
            // compares it.
            if (string.IsNullOrEmpty(m_FileExtArr)) //保证文件后缀名正确性
            {
                m_FileExtArr = "gif|png|jpeg|jpg|gif|bmp";
            }
        }
        #endregion

        #region 获取参数操作方法部分 WriteData:2007.04.20 10:28

        /// <summary>
        /// Called for every chunk request, so each request must carry its own file and filesize
        /// values.
        /// </summary>
        private void GetQueryStringParameters()
        {
            _fileSize = Convert.ToDouble(_httpContext.Request.QueryString["filesize"]);
            // Path.GetFileName keeps only the final name segment of the client-supplied value,
            // dropping any folder part.
            _fileName = Path.GetFileName(_httpContext.Request.QueryString["file"]);
            _parameters = _httpContext.Request.QueryString["param"];
            // A missing flag counts as true, and a value that Boolean.Parse cannot read throws,
            // which reaches the catch in ProcessRequest.
            _lastChunk = string.IsNullOrEmpty(_httpContext.Request.QueryString["last"]) ||
                         Boolean.Parse(_httpContext.Request.QueryString["last"]);
            _firstChunk = string.IsNullOrEmpty(_httpContext.Request.QueryString["first"]) ||
                          Boolean.Parse(_httpContext.Request.QueryString["first"]);
            // A missing offset gives 0; a non-numeric one throws from Int64.Parse.
            _startByte = string.IsNullOrEmpty(_httpContext.Request.QueryString["offset"]) // chunked file upload properties
                             ? 0
                             : Int64.Parse(_httpContext.Request.QueryString["offset"]);
        }
        #endregion
        #region 文件保存方法 Code Writedate 2007.04.20 10:28
        /// <summary>
        /// Copies the whole request body to the file in 4096-byte blocks until Read returns 0.
        /// </summary>
        private void SaveFile(Stream stream, FileStream fs)
        {
            var buffer = new byte[4096];
            int bytesRead; //存储每次流读入流位数大小
            while ((bytesRead = stream.Read(buffer, 0, buffer.Length)) != 0)
            {
                fs.Write(buffer, 0, bytesRead);
            }
            // Adds the full stream length to the running total once per chunk, not per block.
            m_FileLength += stream.Length;     //统计已经上传完成的文件的大小
        }
        /// <summary>
        /// 向页面的客户端推送已经上传完成的文件报告
        /// </summary>
        /// <param name="path">文件路径</param>
        /// <param name="thumbPaht">缩略图路径</param>
        protected virtual void FinishedFileUpload(string path, string thumbPaht, int attachFileId)
        {
            //当文件完成后发送完成报告，这里这适用于Asp.net 2.0常规上传。其他方式请自定义方法去调用记录files数据。
            _httpContext.Response.Clear();
            // The success reply is plain text with three parts separated by "||": attachment path,
            // thumbnail path and attachment id. It is protected virtual so a derived handler can
            // send a different report.
            _httpContext.Response.Write(string.Format("{0}||{1}||{2}", path, thumbPaht, attachFileId));
        }
        #endregion
        #endregion

        #region 上传文件处理 WriteData:2007.04.20 10:28

        #region 文件处理类

        /// <summary>
        /// 检测文件名是否重复,如果重复则在文件名末尾加计数器
        /// 用于防止网站上传文件被覆盖
        /// </summary>
        /// <param name="FilePath">文件目录</param>
        /// <param name="FileName">文件名</param>
        /// <param name="FileExt">文件扩展名</param>
        /// <param name="i">计数器变量</param>
        /// <returns>返回的安全文件名(不含路径)</returns>
        private string CheckFileExists(string FilePath, string FileName, string FileExt, int i)
        {
            // The counter is added to the original base name each time, so the names tried are
            // "abc", "abc1", "abc2" and so on, not "abc12".
            string SafeFileName = FileName;
            if (i > 0)
            {
                SafeFileName += i.ToString();
            }
            i++;

            // The recursion ends at the first name whose full path does not exist, and that name
            // is returned without its extension.
            if (File.Exists(FilePath + SafeFileName + FileExt))
            {
                return CheckFileExists(FilePath, FileName, FileExt, i);
            }
            else
            {
                return SafeFileName;
            }
        }
        #endregion
        #region 上传规则与保存文件



        /// <summary>
        /// Returns "" when no node was loaded, and m_ShowPath is assigned only here.
        /// </summary>
        private string FileSavePath(string fileName)
        {
            var fileSavePath = "";
            // The EnableUploadFiles test repeats the check in ProcessRequest, which has already
            // returned if uploads are off.
            if (m_NodeInfo != null)
            {
                if (SiteConfig.SiteOption.EnableUploadFiles)
                //如果处于用户上传方式//判断是否是按照节点目录+时间规则保存
                {
                    fileSavePath = Nodes.UploadPathParse(m_NodeInfo, fileName);
                    m_ShowPath = fileSavePath;
                    //upload dir portion
                }
            }
            return fileSavePath;
        }
        /// <summary>
        /// Both sides are lowercased, and the extension must be passed without its dot.
        /// </summary>
        private bool CheckFilePostfix(string fileExtension)
        {
            return StringHelper.FoundCharInArr(m_FileExtArr.ToLower(), fileExtension.ToLower(), "|");
        }
        #endregion
        #region 生成附件 WriteData:2007.04.20 10:28
        /// <summary>
        /// Name and Path carry the extension with its dot, while FileType strips it, so ".png"
        /// becomes "png文件".
        /// </summary>
        private AttachFileInfo AddFileRecord(string fileExtension, string fileRndName)
        {


            var attachFileModel = new AttachFileInfo();
            attachFileModel.Name = fileRndName + fileExtension;
            attachFileModel.Path = m_ShowPath + fileRndName + fileExtension;
            // Stores the size the client declared, cast to long, not the measured size of the
            // file.
            attachFileModel.Size = (long)_fileSize;
            attachFileModel.UserName = PEContext.Current.Admin.UserName;
            if (fileExtension.Contains("."))
            {
                attachFileModel.FileType = fileExtension.Replace(".", "") + "文件";
            }
            else
            {
                attachFileModel.FileType = fileExtension + "文件";

            }

            Bll.Accessories.Files.Add(attachFileModel);
            return attachFileModel;
        }
        #endregion

        #endregion

        #region 公共方法部分 WriteData:2007.04.20 10:28
        /// <summary>
        /// Returns an empty string instead of null when the DynamicPageResources entry is missing.
        /// </summary>
        private string GetGlobalDynamicPage(string resourceKey)
        {
            var contextObj = HttpContext.GetGlobalResourceObject("DynamicPageResources", resourceKey,
                                                                 System.Globalization.CultureInfo.CurrentCulture);
            if (contextObj == null)
                contextObj = string.Empty;

            return (string)contextObj;
        }

        /// <summary>
        /// Closing the input stream first stops the rest of the request body from being read for
        /// this request.
        /// </summary>
        private void WriteErrorMsg(string msg)
        {
            _httpContext.Request.InputStream.Close();
            // Errors are marked by the content type "error" and not by an HTTP status; the body is
            // the message text.
            _httpContext.Response.ContentType = "error";
            _httpContext.Response.Write(msg);
        }

        /// <summary>
        /// Returning false makes ASP.NET create a new handler for each request, which the
        /// per-request instance fields depend on.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
        #endregion

    }
}
