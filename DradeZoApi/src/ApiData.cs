/*
 * Builds, posts and answers the XML messages that keep user accounts in step across the sites
 * listed in the API config. Each ApiData holds a 32-row name/value table indexed by the Keys
 * constants; the constructor fills names and defaults and reads the switch, key, timeout and
 * pipe-separated URL list from a cached config node. Callers set table values, PrepareXml copies
 * them into a loaded template, and SendPost posts the document to each URL in order, stopping at
 * the first failure and sending deletes to the URLs already done. PrepareData, WriteXml and
 * WriteErrXml serve the receiving side through the current HTTP response.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Web;
using System.IO;
using System.Text;
using System.Net;
using System.Web.Caching;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

namespace DradeZo.Api
{
    /// <summary>
    /// API数据类。
    /// </summary>
    public class ApiData
    {
        #region Keys
        ///<summary>
        /// 应用程序Id
        ///</summary>
        public const int Appid = 0;
        ///<summary>
        /// 操作类型
        ///</summary>
        public const int Action = 1;
        ///<summary>
        /// 安全校验码
        ///</summary>
        public const int Syskey = 2;
        ///<summary>
        /// 操作状态码
        ///</summary>
        public const int Status = 3;
        ///<summary>
        /// 操作提示
        ///</summary>
        public const int Message = 4;
        ///<summary>
        /// 用户名
        ///</summary>
        public const int UserName = 5;
        ///<summary>
        /// 密码
        ///</summary>
        public const int Password = 6;
        ///<summary>
        /// 电子邮箱
        ///</summary>
        public const int Email = 7;
        ///<summary>
        /// 密码提示问题
        ///</summary>
        public const int Question = 8;
        ///<summary>
        /// 密码提示回答
        ///</summary>
        public const int Answer = 9;
        ///<summary>
        /// 是否保持登录
        ///</summary>
        public const int Savecookie = 10;
        ///<summary>
        /// 真实姓名
        ///</summary>
        public const int Truename = 11;
        ///<summary>
        /// 性别
        ///</summary>
        public const int Gender = 12;
        ///<summary>
        /// 出生日期
        ///</summary>
        public const int Birthday = 13;
        ///<summary>
        /// QQ
        ///</summary>
        public const int QQ = 14;
        ///<summary>
        /// MSN
        ///</summary>
        public const int Msn = 15;
        ///<summary>
        /// 手机号码
        ///</summary>
        public const int Mobile = 16;
        ///<summary>
        /// 固定电话
        ///</summary>
        public const int Telephone = 17;
        ///<summary>
        /// 联系地址
        ///</summary>
        public const int Address = 18;
        ///<summary>
        /// 联系邮编
        ///</summary>
        public const int Zipcode = 19;
        ///<summary>
        /// 个人主页
        ///</summary>
        public const int Homepage = 20;
        ///<summary>
        /// 用户IP
        ///</summary>
        public const int Userip = 21;
        ///<summary>
        /// 用户加入时间
        ///</summary>
        public const int Jointime = 22;
        ///<summary>
        /// 用户经验值
        ///</summary>
        public const int Experience = 23;
        ///<summary>
        /// 点券
        ///</summary>
        public const int Ticket = 24;
        ///<summary>
        /// 积分
        ///</summary>
        public const int Valuation = 25;
        ///<summary>
        /// 存款
        ///</summary>
        public const int Balance = 26;
        ///<summary>
        /// 发帖数
        ///</summary>
        public const int Posts = 27;
        ///<summary>
        /// 用户状态
        ///</summary>
        public const int Userstatus = 28;
        ///<summary>
        /// 省份
        ///</summary>
        public const int Province = 29;
        ///<summary>
        /// 城市
        ///</summary>
        public const int City = 30;
        ///<summary>
        ///性别
        /// </summary>
        public const int Sex = 31;
        #endregion

        /// <summary>
        /// Set by PrepareXml when the template will not parse and by SendPost on a non-zero or
        /// unreadable reply; only the public setter puts it back to false, so an instance keeps
        /// reporting its first failure.
        /// </summary>
        private bool m_FoundErr = false;
        /// <summary>
        /// Holds the text for the last failure: the reply's body/message, or a fixed prefix plus
        /// the exception message; WriteErrXml HTML-encodes it into the error reply.
        /// </summary>
        private string m_ErrMsg = "";
        //communication
        private string m_API_Enable;
        /// <summary>
        /// Raw config value; the constructor splits it once into m_Urls, so assigning ApiUrls later
        /// does not change where SendPost posts.
        /// </summary>
        private string m_API_Urls;
        private string[] m_Urls;
        /// <summary>
        /// Kept as text and parsed with int.Parse for every SendPost request as a WebRequest
        /// timeout in milliseconds; a non-numeric value throws FormatException out of SendPost.
        /// </summary>
        private string m_API_Timeout;
        
        //share
        private string m_API_Key;

        //request response
        private XmlDocument m_sMyXmlDoc;
        /// <summary>
        /// Column 0 of row i is the element name and column 1 its value, with i equal to the Keys
        /// constant for that field (Appid = 0 through Sex = 31), so callers write
        /// SpeItems[ApiData.Email, 1].
        /// </summary>
        private string[,] m_sPE_Items;
        /// <summary>
        /// Template paths built by the constructor; PrepareXml loads the first for outgoing
        /// requests and the second for replies.
        /// </summary>
        private string RequestXml;
        private string ResponseXml;

        #region Property

        /// <summary>
        /// API开关配置
        /// </summary>
        public string ApiEnable
        {
            get { return m_API_Enable; }
            set { m_API_Enable = value; }
        }

        /// <summary>
        /// API API通信密钥配置
        /// </summary>
        public string ApiKey
        {
            get { return m_API_Key; }
            set { m_API_Key = value; }
        }

        /// <summary>
        /// API请求响应超时配置
        /// </summary>
        public string ApiTimeout
        {
            get { return m_API_Timeout; }
            set { m_API_Timeout = value; }
        }

        /// <summary>
        /// API通信网址配置
        /// </summary>
        public string ApiUrls
        {
            get { return m_API_Urls; }
            set { m_API_Urls = value; }
        }

        ///<summary>
        /// 错误消息
        ///</summary>
        public string ErrMsg
        {
            get { return m_ErrMsg; }
            set { m_ErrMsg = value; }
        }
        
        ///<summary>
        /// 是否错误
        ///</summary>
        public bool FoundErr
        {
            get { return m_FoundErr; }
            set { m_FoundErr = value; }
        }

        ///<summary>
        /// DradeZo自定义数据
        ///</summary>
        public string[,] SpeItems
        {
            get { return m_sPE_Items; }
            set { m_sPE_Items = value; }
        }

        public string[] Urls
        {
            get { return m_Urls; }
            set { m_Urls = value; }
        }

        /// <summary>
        /// The working document shared by PrepareXml, GetNodeText, SetNodeText, SendPost,
        /// RollbackUser and WriteXml; its content is replaced on each PrepareXml load.
        /// </summary>
        public XmlDocument MyXmlDoc
        {
            get { return m_sMyXmlDoc; }
            set { m_sMyXmlDoc = value; }
        }

        #endregion

        #region 构造函数

        /// <summary>
        /// Needs HttpContext.Current, because both template paths come from the current request's
        /// physical application path; the config node is read here too, so each new instance
        /// reflects the cached config.
        /// </summary>
        public ApiData()
        {
            this.m_ErrMsg = "";
            this.RequestXml = HttpContext.Current.Request.PhysicalApplicationPath + "/API/Request.xml";
            this.ResponseXml = HttpContext.Current.Request.PhysicalApplicationPath + "/API/Response.xml";
            m_sMyXmlDoc = new XmlDocument();
            // Clearing the resolver keeps Load from fetching external DTDs or entities referenced
            // by a template.
            m_sMyXmlDoc.XmlResolver = null;
            // 32 rows, one per Keys constant 0 to 31; the name rows below must stay in the same
            // order as those constants.
            m_sPE_Items = new string[32, 2];

            m_sPE_Items[0, 0] = "appid";
            m_sPE_Items[1, 0] = "action";
            m_sPE_Items[2, 0] = "syskey";
            m_sPE_Items[3, 0] = "status";
            m_sPE_Items[4, 0] = "message";
            m_sPE_Items[5, 0] = "username";
            m_sPE_Items[6, 0] = "password";
            m_sPE_Items[7, 0] = "email";
            m_sPE_Items[8, 0] = "question";
            m_sPE_Items[9, 0] = "answer";
            m_sPE_Items[10, 0] = "savecookie";
            m_sPE_Items[11, 0] = "truename";
            m_sPE_Items[12, 0] = "gender";
            m_sPE_Items[13, 0] = "birthday";
            m_sPE_Items[14, 0] = "qq";
            m_sPE_Items[15, 0] = "msn";
            m_sPE_Items[16, 0] = "mobile";
            m_sPE_Items[17, 0] = "telephone";
            m_sPE_Items[18, 0] = "address";
            m_sPE_Items[19, 0] = "zipcode";
            m_sPE_Items[20, 0] = "homepage";
            m_sPE_Items[21, 0] = "userip";
            m_sPE_Items[22, 0] = "jointime";
            m_sPE_Items[23, 0] = "experience";
            m_sPE_Items[24, 0] = "ticket";
            m_sPE_Items[25, 0] = "valuation";
            m_sPE_Items[26, 0] = "balance";
            m_sPE_Items[27, 0] = "posts";
            m_sPE_Items[28, 0] = "userstatus";
            m_sPE_Items[29, 0] = "province";
            m_sPE_Items[30, 0] = "city";
            m_sPE_Items[31, 0] = "sex";

            // Only appid, status and message get non-empty defaults; because SetNodeText ignores
            // empty values, every row left empty keeps whatever text the template already has.
            m_sPE_Items[0, 1] = "dradezo";
            m_sPE_Items[1, 1] = "";
            m_sPE_Items[2, 1] = "";
            m_sPE_Items[3, 1] = "0";
            m_sPE_Items[4, 1] = "操作已成功完成！";
            m_sPE_Items[5, 1] = "";
            m_sPE_Items[6, 1] = "";
            m_sPE_Items[7, 1] = "";
            m_sPE_Items[8, 1] = "";
            m_sPE_Items[9, 1] = "";
            m_sPE_Items[10, 1] = "";
            m_sPE_Items[11, 1] = "";
            m_sPE_Items[12, 1] = "";
            m_sPE_Items[13, 1] = "";
            m_sPE_Items[14, 1] = "";
            m_sPE_Items[15, 1] = "";
            m_sPE_Items[16, 1] = "";
            m_sPE_Items[17, 1] = "";
            m_sPE_Items[18, 1] = "";
            m_sPE_Items[19, 1] = "";
            m_sPE_Items[20, 1] = "";
            m_sPE_Items[21, 1] = "";
            m_sPE_Items[22, 1] = "";
            m_sPE_Items[23, 1] = "";
            m_sPE_Items[24, 1] = "";
            m_sPE_Items[25, 1] = "";
            m_sPE_Items[26, 1] = "";
            m_sPE_Items[27, 1] = "";
            m_sPE_Items[28, 1] = "";
            m_sPE_Items[29, 1] = "";
            m_sPE_Items[30, 1] = "";
            m_sPE_Items[31, 1] = "";

            // Settings are read by position: the first four children of Config/APISettings are
            // enable, key, timeout and URL list, and each one's second child node carries the
            // value, so reordering the config elements changes which setting lands where.
            XmlNode xn = GetNode();
            XmlNodeList xnl = xn.ChildNodes;

            // Lower-cased so that "True" or "TRUE" in the config still compares equal to "true".
            m_API_Enable = xnl.Item(0).ChildNodes[1].InnerText.ToLower(CultureInfo.CurrentCulture);
            m_API_Key = xnl.Item(1).ChildNodes[1].InnerText;
            m_API_Timeout = xnl.Item(2).ChildNodes[1].InnerText;
            m_API_Urls = xnl.Item(3).ChildNodes[1].InnerText;

            // For a value such as "u1|u2|" this gives three entries, the last one empty, which
            // SendPost skips without posting.
            m_Urls = ApiUrls.Split('|');

        }

        /// <summary>
        /// 获取节点
        /// </summary>
        /// <returns>节点</returns>
        private static XmlNode GetNode()
        {
            // The parsed config is cached under a fixed key with a CacheDependency on the file, so
            // it is parsed once and reloaded only after the file changes or the entry is evicted.
            XmlDocument doc = SiteCache.Get("CK_System_XmlDocument_API_EnableConfig") as XmlDocument;
            if (doc == null)
            {
                doc = new XmlDocument();
                var httpContext = HttpContext.Current;
                string path;
                // Inside a request the file is mapped from the site root; without a context the
                // path is built from the application base directory instead.
                if (httpContext != null)
                    path = httpContext.Server.MapPath("~/API/API.Config");
                else
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config/Security.config");

                try
                {
                    doc.Load(path);
                }
                catch (XmlException ex)
                {
                    // Server.Transfer ends the current request after rendering the error page, so
                    // the cache insert below is not reached for a file that fails to parse.
                    HttpContext.Current.Items["ErrorMessage"] = "API.Config配置文件不符合XML规范，具体错误信息："+ex.Message;
                    HttpContext.Current.Server.Transfer("~/Prompt/ShowError.aspx");
                }
                SiteCache.Insert("CK_System_XmlDocument_API_EnableConfig", doc, new CacheDependency(path));

            }
            // A missing Config/APISettings element also transfers to the error page, so within a
            // request the caller receives a non-null node.
            XmlNode node = doc.SelectSingleNode("Config/APISettings");
            if (node == null)
            {
                HttpContext.Current.Items["ErrorMessage"] = "Security.config配置文件不存在checkPermissions根元素";
                HttpContext.Current.Server.Transfer("~/Prompt/ShowError.aspx");
            }
            return node;
        }

        /// <summary>
        /// Unlike the constructor, which takes the first setting's second child by position, this
        /// reads its child element named Value; the result is true only when that text is "true" in
        /// any letter case.
        /// </summary>
        public static bool IsAPiEnable()
        {
            string str = "false";
            XmlNode xn = GetNode();
            XmlNodeList xnl = xn.ChildNodes;
            XmlNode xn1 = xnl.Item(0);
            str = xn1["Value"].InnerText.ToLower(CultureInfo.CurrentCulture);
            if (str == "true")
                return true;
            return false;
        }

        #endregion

        #region User Function

        /// <summary>
        /// vIsQuest picks the request template (true) or the reply template (false). Only
        /// XmlException is caught: it sets FoundErr and ErrMsg and returns before any values are
        /// copied, while a missing file or other I/O error is thrown to the caller.
        /// </summary>
        public void PrepareXml(bool vIsQuest)
        {
            string fileName;
            if (vIsQuest)
                fileName = RequestXml;
            else
                fileName = ResponseXml;

            try
            {
                m_sMyXmlDoc.Load(fileName);
            }
            catch (XmlException objError)
            {
                m_FoundErr = true;
                m_ErrMsg = "加载XML模版文件出错！" + objError.Message.ToString(CultureInfo.CurrentCulture);
                return;
            }

            // Each row's value goes into the element with the row's name under the root; names
            // absent from the template and empty values are skipped, so the template decides which
            // fields are sent.
            for (int i = 0; i < m_sPE_Items.GetLength(0); i++)
            {
                SetNodeText(this.m_sPE_Items[i, 0], this.m_sPE_Items[i, 1]);
            }
        }

        /// <summary>
        /// Reverse of PrepareXml's copy: every row's value is replaced by the text of the
        /// same-named element in the loaded document, or by "" when that element is missing, so
        /// constructor defaults are lost for fields the document lacks.
        /// </summary>
        public void PrepareData(bool vIsQuest)
        {
            for (int i = 0; i < m_sPE_Items.GetLength(0); i++)
            {
                m_sPE_Items[i, 1] = GetNodeText(m_sPE_Items[i, 0]);
            }
        }

        /// <summary>
        /// The name is an XPath evaluated relative to the root element, so "body/message" also
        /// works; null, empty or unmatched names give "".
        /// </summary>
        public string GetNodeText(string strNodeName)
        {
            if (string.IsNullOrEmpty(strNodeName))
                return "";

            if (IsNode(strNodeName))
                return m_sMyXmlDoc.DocumentElement.SelectSingleNode(strNodeName).InnerText;
            else
                return "";
        }

        /// <summary>
        /// Names are lower-cased before lookup, so "Action" addresses the action element; an empty
        /// value leaves the element untouched, which means this method cannot clear a field.
        /// </summary>
        public void SetNodeText(string strNodeName, string strNodeText)
        {
            strNodeName = strNodeName.ToLower(CultureInfo.CurrentCulture);
            if (string.IsNullOrEmpty(strNodeName))
                return;

            if (string.IsNullOrEmpty(strNodeText))
                return;

            if (IsNode(strNodeName))
                m_sMyXmlDoc.DocumentElement.SelectSingleNode(strNodeName).InnerText = strNodeText;
        }

        /// <summary>
        /// Needs a loaded document: the lookup goes through DocumentElement, which is null before
        /// PrepareXml or a MyXmlDoc assignment.
        /// </summary>
        public bool IsNode(string strNodeName)
        {
            if (string.IsNullOrEmpty(strNodeName))
                return false;

            if (m_sMyXmlDoc.DocumentElement.SelectSingleNode(strNodeName) == null)
                return false;

            return true;
        }

        /// <summary>
        /// Posts the prepared document to every configured URL in order and reads each reply,
        /// stopping at the first failure; FoundErr and ErrMsg carry the outcome, and a failure
        /// after the first URL triggers RollbackUser for the ones already done.
        /// </summary>
        public void SendPost()
        {
            int i = 0;
            XmlDocument xm = new XmlDocument();
            xm.XmlResolver = null;

            // The username is read back from the document and the syskey recomputed as the 16
            // characters starting at index 8 of MD5GB2312(username + ApiKey), then written into
            // the document, so the key matches the name actually sent.
            m_sPE_Items[5, 1] = GetNodeText(m_sPE_Items[5, 0]);
            m_sPE_Items[2, 1] = StringHelper.MD5GB2312(m_sPE_Items[5, 1] + ApiKey).Substring(8, 16);
            SetNodeText(m_sPE_Items[2, 0], m_sPE_Items[2, 1]);

            i = 0;
            // i counts every entry, including empty ones that are skipped, so RollbackUser(i)
            // targets exactly the indexes before the failing one.
            while (i < m_Urls.GetLength(0))
            {
                #region pe

                if (!string.IsNullOrEmpty(m_Urls[i]))
                {

                    // Each non-empty entry must be an absolute URI, or the Uri constructor throws
                    // out of SendPost.
                    var uri = new Uri(m_Urls[i]);
                    // Create the web request  
                    WebRequest request= WebRequest.Create(uri);
                    // Set up the request header
                    request.Method = "POST";
                    request.Credentials = CredentialCache.DefaultCredentials;
                    request.Timeout = int.Parse(m_API_Timeout, CultureInfo.CurrentCulture);

                    // ready data for post
                    byte[] sPreData = Encoding.GetEncoding("gb2312").GetBytes(m_sMyXmlDoc.InnerXml);

                    using (Stream newStream = request.GetRequestStream())
                    {
                        // Send the data.
                        newStream.Write(sPreData, 0, sPreData.Length);
                    }

                    //接受响应xml
                    string sXmlData;
                    using (var sReader = new StreamReader(request.GetResponse().GetResponseStream(), Encoding.GetEncoding("gb2312")))
                    {
                        sXmlData = sReader.ReadToEnd();
                    }
                    // A reply counts as success only when its root has a status element equal to
                    // "0"; another status copies body/message into ErrMsg, and unparsable XML or a
                    // missing element is caught and reported as service-unavailable text plus the
                    // exception message.
                    try
                    {
                        xm.LoadXml(sXmlData);
                        string sStatus = xm.DocumentElement.SelectSingleNode("status").InnerText;
                        string sErrMsg = xm.DocumentElement.SelectSingleNode("body/message").InnerText;
                        if (sStatus != "0")
                        {
                            m_FoundErr = true;
                            m_ErrMsg = sErrMsg;
                        }

                    }
                    catch (Exception ex)
                    {
                        m_FoundErr = true;
                        m_ErrMsg = "用户服务目前不可用" + ex.Message.ToString(CultureInfo.CurrentCulture);
                    }
                }
                // Example: with three URLs and a failure at i = 2, RollbackUser(2) posts a delete
                // to index 1 and then index 0; a failure at i = 0 rolls nothing back.
                if (m_FoundErr)
                {
                    if (i > 0)
                        RollbackUser(i);
                    break;
                }

                #endregion
                i++;
            }
        }

        /// <summary>
        /// index is the count of URLs to undo; they are visited from index - 1 down to 0. The
        /// working document is reused with its action element set to delete, so the username and
        /// syskey already in it identify the account; each reply is closed unread and any exception
        /// propagates to the caller.
        /// </summary>
        public void RollbackUser(int index)
        {
            index--;
            for (; index >= 0;index--)
            {
                SetNodeText("action", "delete");
                var uri = new Uri(m_Urls[index]);
                WebRequest request = WebRequest.Create(uri);
                request.Method = "POST";
                byte[] sPreData = Encoding.GetEncoding("gb2312").GetBytes(m_sMyXmlDoc.InnerXml);
                using (Stream newStream = request.GetRequestStream())
                {
                    newStream.Write(sPreData, 0, sPreData.Length);
                }
                request.GetResponse().Close();
            }
        }

        ///<summary>
        ///报告错误
        ///</summary>
        public void WriteErrXml()
        {
            // Discards anything already buffered for this response, writes a fixed GB2312 envelope
            // with status 1 and the encoded ErrMsg, then Response.End stops the request, so code
            // after this call does not run.
            HttpContext.Current.Response.Clear();

            HttpContext.Current.Response.Buffer = true;
            HttpContext.Current.Response.Charset = "gb2312";
            HttpContext.Current.Response.AddHeader("contenttype", "text/xml; charset=gb2312");
            HttpContext.Current.Response.ContentEncoding = Encoding.GetEncoding("gb2312");
            HttpContext.Current.Response.ContentType = "text/xml; charset=gb2312";
            HttpContext.Current.Response.Write("<?xml version=\"1.0\" encoding=\"gb2312\"?>");
            // HtmlEncode escapes <, > and & in the message, so any error text stays well-formed
            // character data inside the message element.
            HttpContext.Current.Response.Write("<root>" + "<appid>" + "dradezo" + "</appid>" + "<status>" + '1' + "</status>" + "<body>" + "<message>" + HttpUtility.HtmlEncode(m_ErrMsg) + "</message>" + "</body>" + "</root>");
            HttpContext.Current.Response.End();
        }

        ///<summary>
        ///报告正确
        ///</summary>
        public void WriteXml()
        {
            // Whatever the working document holds at this point, for example a reply template
            // filled by PrepareXml(false), is written out with the same GB2312 headers as
            // WriteErrXml, and the request ends.
            HttpContext.Current.Response.Clear();

            HttpContext.Current.Response.Buffer = true;
            HttpContext.Current.Response.Charset = "gb2312";
            HttpContext.Current.Response.AddHeader("contenttype", "text/xml; charset=gb2312");
            HttpContext.Current.Response.ContentEncoding = Encoding.GetEncoding("gb2312");
            HttpContext.Current.Response.ContentType = "text/xml; charset=gb2312";
            HttpContext.Current.Response.Write(m_sMyXmlDoc.InnerXml);
            HttpContext.Current.Response.End();
        }


        ///<summary>
        ///返回用户性别
        ///</summary>
        public static int ExchangeGender(string iSex)
        {
            // Maps "1" to 1 and "0" to 2; empty text, non-numeric text and any other number such
            // as "5" give 0. RegUser stores the result in the sex row.
            if (string.IsNullOrEmpty(iSex))
            {
                return 0;
            }

            if (!DataValidator.IsNumber(iSex))
            {
                return 0;
            }

            if (iSex == "1")
            {
                return 1;
            }

            if (iSex == "0")
            {
                return 2;
            }
            return 0;
        }

        public static int GenderToDV(string sex)
        {
            // A switch on a null string goes to default, so null, "Male" and any unrecognised text
            // all give 1; only "Female" gives 0.
            switch (sex)
            {
                case "Female":
                    return 0;
                case "Male":
                    return 1;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// 返回用户状态
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public static int ExchangStatus(string status)
        {
            // Only "1", "2", "4" and "8" pass through unchanged; anything else, for example "3" or
            // "abc", gives 0.
            if (string.IsNullOrEmpty(status))
            {
                return 0;
            }

            if (!DataValidator.IsNumber(status))
            {
                return 0;
            }

            if (status == "1")
            {
                return 1;
            }
            if (status == "2")
            {
                return 2;
            }
            if (status == "4")
            {
                return 4;
            }
            if (status == "8")
            {
                return 8;
            }
            return 0;
        }

        #endregion

    }
}
