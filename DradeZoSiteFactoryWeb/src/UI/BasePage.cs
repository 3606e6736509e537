using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Web.UI
{
    /// <summary>
    /// 站点所有页面的基类：请求参数、转向、资源文本，以及把错误和成功信息交给提示页显示。
    /// 提示页从 HttpContext.Items 的 "ErrorMessage"（或 "SuccessMessage"）、"ReturnUrl"、
    /// "MessageTips" 和 "Culture" 读取信息。
    /// </summary>
    public class BasePage : Page
    {
        /// <summary>
        /// 显示错误信息的页面
        /// </summary>
        public const string ShowErrorPage = "~/ShowError.aspx";

        /// <summary>
        /// 显示成功信息的页面
        /// </summary>
        public const string ShowSuccessPage = "~/ShowSuccess.aspx";

        /// <summary>
        /// 压缩后的视图状态所在的隐藏字段
        /// </summary>
        private const string CompressedViewStateField = "__VSTATE";

        private string m_LanguageType;

        #region 属性

        /// <summary>
        /// 页面的语言（区域名，如 zh-CN）；设置后在 InitializeCulture 中用作页面的区域
        /// </summary>
        public string LanguageType
        {
            get { return m_LanguageType; }
            set { m_LanguageType = value; }
        }

        /// <summary>
        /// 站点根的虚拟路径，以 / 结尾
        /// </summary>
        public string BasePath
        {
            get { return VirtualPathUtility.AppendTrailingSlash(HttpRuntime.AppDomainAppVirtualPath ?? "/"); }
        }

        /// <summary>
        /// 带协议和主机名的站点根地址，以 / 结尾
        /// </summary>
        public string FullBasePath
        {
            get { return PEContext.Current.HostPath + BasePath; }
        }

        /// <summary>
        /// 是否是 PririFen（网店）产品
        /// </summary>
        public static bool IsPririFen
        {
            get { return VersionHelper.IsPririFen; }
        }

        /// <summary>
        /// 访问者的 IP 地址
        /// </summary>
        public string UserIP
        {
            get { return PEContext.Current.UserHostAddress; }
        }

        #endregion

        /// <summary>
        /// 设置了 LanguageType 时以它为页面的区域和界面区域
        /// </summary>
        protected override void InitializeCulture()
        {
            if (!string.IsNullOrEmpty(m_LanguageType))
            {
                CultureInfo culture = CultureInfo.CreateSpecificCulture(m_LanguageType);
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;
            }
            base.InitializeCulture();
        }

        #region 视图状态

        /// <summary>
        /// 视图状态压缩（ZipCompression）后放在隐藏字段 __VSTATE 中；没有视图状态时不输出这一字段
        /// </summary>
        protected override void SavePageStateToPersistenceMedium(object state)
        {
            StringWriter writer = new StringWriter(CultureInfo.InvariantCulture);
            new LosFormatter().Serialize(writer, state);
            if (writer.GetStringBuilder().Length > 0)
            {
                ClientScript.RegisterHiddenField(CompressedViewStateField, ZipCompression.Compress(writer.ToString(), CompressionLevels.Default));
            }
        }

        /// <summary>
        /// 从隐藏字段 __VSTATE 解压视图状态；没有这一字段时没有视图状态
        /// </summary>
        protected override object LoadPageStateFromPersistenceMedium()
        {
            string state = Request.Form[CompressedViewStateField];
            return string.IsNullOrEmpty(state) ? null : ZipCompression.Decompress(state, CompressionLevels.Default);
        }

        #endregion

        #region 请求参数

        /// <summary>
        /// 查询字符串中的整数参数，没有或不是整数时为 0
        /// </summary>
        public static int RequestInt32(string queryItem)
        {
            return RequestInt32(queryItem, 0);
        }

        /// <summary>
        /// 查询字符串中的整数参数，没有或不是整数时为 defaultValue
        /// </summary>
        public static int RequestInt32(string queryItem, int defaultValue)
        {
            return DataConverter.CLng(RequestString(queryItem), defaultValue);
        }

        /// <summary>
        /// 请求参数（先查询字符串，后表单），去掉首尾空白；没有时为空字符串
        /// </summary>
        public static string RequestString(string queryItem)
        {
            return RequestString(queryItem, string.Empty);
        }

        /// <summary>
        /// 请求参数（先查询字符串，后表单），去掉首尾空白；没有或为空时为 defaultValue
        /// </summary>
        public static string RequestString(string queryItem, string defaultValue)
        {
            HttpRequest request = HttpContext.Current.Request;
            string value = request.QueryString[queryItem] ?? request.Form[queryItem];
            if (string.IsNullOrEmpty(value) || value.Trim().Length == 0)
            {
                return defaultValue;
            }
            return value.Trim();
        }

        /// <summary>
        /// 小写的请求参数，没有时为空字符串
        /// </summary>
        public static string RequestStringToLower(string queryItem)
        {
            return RequestStringToLower(queryItem, string.Empty);
        }

        /// <summary>
        /// 小写的请求参数，没有时为 defaultValue（也转为小写）
        /// </summary>
        public static string RequestStringToLower(string queryItem, string defaultValue)
        {
            string value = RequestString(queryItem, defaultValue);
            return value == null ? null : value.ToLower(CultureInfo.CurrentCulture);
        }

        #endregion

        #region 转向和地址

        /// <summary>
        /// 转向 url 并结束当前请求
        /// </summary>
        public static void ResponseRedirect(string url)
        {
            ResponseRedirect(url, true);
        }

        /// <summary>
        /// 转向 url；endResponse 为 true 时结束当前请求
        /// </summary>
        public static void ResponseRedirect(string url, bool endResponse)
        {
            HttpContext.Current.Response.Redirect(url, endResponse);
        }

        /// <summary>
        /// 在地址后加上当前界面语言的 hl 参数，使转到的页面保持同一语言；语言为空时地址不变
        /// </summary>
        public static string AppendUrl(string url)
        {
            string culture = Thread.CurrentThread.CurrentUICulture.Name;
            if (string.IsNullOrEmpty(culture) || url == null || url.IndexOf("hl=", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return url;
            }
            return url + (url.IndexOf('?') >= 0 ? "&" : "?") + "hl=" + HttpUtility.UrlEncode(culture);
        }

        /// <summary>
        /// 把相对地址变成站点上的绝对路径："~/" 开头的按站点根，其余按当前请求（RawUrl）所在的目录；
        /// 以 / 开头的不变
        /// </summary>
        public static string CombineRawurl(string url)
        {
            if (string.IsNullOrEmpty(url) || url.StartsWith("/", StringComparison.Ordinal))
            {
                return url;
            }
            if (url.StartsWith("~/", StringComparison.Ordinal))
            {
                return VirtualPathUtility.ToAbsolute(url);
            }
            string rawUrl = HttpContext.Current.Request.RawUrl;
            int query = rawUrl.IndexOf('?');
            string path = query >= 0 ? rawUrl.Substring(0, query) : rawUrl;
            return path.Substring(0, path.LastIndexOf('/') + 1) + url;
        }

        /// <summary>
        /// 模板分页用的页面地址：localPath 加上除 page 以外的查询参数，再加上 page={$pageid/}，
        /// 如 "/ShowCopyFrom.aspx?copyfrom=a&amp;page={$pageid/}"
        /// </summary>
        public static string RebuildPageName(string localPath, NameValueCollection queryList)
        {
            StringBuilder pageName = new StringBuilder(localPath);
            char separator = '?';
            foreach (string key in queryList.AllKeys)
            {
                if (key != null && string.Compare(key, "page", StringComparison.OrdinalIgnoreCase) != 0)
                {
                    pageName.Append(separator).Append(HttpUtility.UrlEncode(key)).Append('=').Append(HttpUtility.UrlEncode(queryList[key]));
                    separator = '&';
                }
            }
            return pageName.Append(separator).Append("page={$pageid/}").ToString();
        }

        /// <summary>
        /// 在地址后加上页面安全码（sid）
        /// </summary>
        public static string AppendSecurityCode(string url)
        {
            return WebUtility.AppendSecurityCode(url);
        }

        #endregion

        #region 资源和控件

        /// <summary>
        /// DynamicPageResources 中的文本（按当前界面语言），没有时为空字符串
        /// </summary>
        public static string GetGlobalDynamicPage(string resourceKey)
        {
            return StringHelper.GetGlobalString("DynamicPageResources", resourceKey);
        }

        /// <summary>
        /// DynamicPageResources 中的文本（资源由 ASP.NET 的资源提供程序缓存），没有时为空字符串
        /// </summary>
        public static string GetGlobalCacheString(string resourceKey)
        {
            return GetGlobalDynamicPage(resourceKey);
        }

        /// <summary>
        /// 枚举值的显示文本：EnumResources 中键为 "类型名_成员名" 的文本
        /// </summary>
        public static string EnumToHtml(Enum enumValue)
        {
            // 一个值有几个名称时（见 Enumerations），ToString 只给出其中之一，取有显示文本的那个名称
            Type type = enumValue.GetType();
            string text = StringHelper.GetGlobalString("EnumResources", type.Name + "_" + enumValue.ToString());
            foreach (string name in Enum.GetNames(type))
            {
                if (text.Length == 0 && Enum.Parse(type, name).Equals(enumValue))
                {
                    text = StringHelper.GetGlobalString("EnumResources", type.Name + "_" + name);
                }
            }
            return text;
        }

        /// <summary>
        /// 枚举值的显示文本（以类型参数指明枚举类型的写法）
        /// </summary>
        public static string EnumToHtml<T>(T enumValue) where T : struct
        {
            return EnumToHtml((Enum)(object)enumValue);
        }

        /// <summary>
        /// 选中列表中值为 value 的项；没有这一项时不改变选择
        /// </summary>
        public static void SetSelectedIndexByValue(ListControl listControl, string value)
        {
            ListItem item = listControl.Items.FindByValue(value);
            if (item != null)
            {
                listControl.ClearSelection();
                item.Selected = true;
            }
        }

        #endregion

        #region 提示信息

        /// <summary>
        /// 显示错误信息，返回链接为浏览器的后退或关闭
        /// </summary>
        public void WriteErrMsg(string errorMessage)
        {
            WriteErrMsg(errorMessage, string.Empty);
        }

        /// <summary>
        /// 显示错误信息和返回链接，并结束当前页面的处理
        /// </summary>
        public virtual void WriteErrMsg(string errorMessage, string returnurl)
        {
            TransferMessage(ShowErrorPage, "ErrorMessage", errorMessage, returnurl, null, LanguageType);
        }

        /// <summary>
        /// 显示错误信息和一组链接；urlList 依次为链接文字和地址
        /// </summary>
        public void WriteErrMsg(string errorMessage, string[] urlList)
        {
            TransferMessage(ShowErrorPage, "ErrorMessage", errorMessage, null, BuildMessageTips(urlList), LanguageType);
        }

        /// <summary>
        /// 显示成功信息，没有返回链接
        /// </summary>
        public void WriteSuccessMsg(string successMessage)
        {
            WriteSuccessMsg(successMessage, string.Empty);
        }

        /// <summary>
        /// 显示成功信息和返回链接，并结束当前页面的处理
        /// </summary>
        public virtual void WriteSuccessMsg(string successMessage, string returnurl)
        {
            TransferMessage(ShowSuccessPage, "SuccessMessage", successMessage, returnurl, null, LanguageType);
        }

        /// <summary>
        /// 显示成功信息和一组链接；urlList 依次为链接文字和地址
        /// </summary>
        public void WriteSuccessMsg(string successMessage, string[] urlList)
        {
            TransferMessage(ShowSuccessPage, "SuccessMessage", successMessage, null, BuildMessageTips(urlList), LanguageType);
        }

        /// <summary>
        /// 把信息放入 HttpContext.Items，转到提示页（Server.Transfer，地址栏不变），并结束当前页面的处理
        /// </summary>
        internal static void TransferMessage(string page, string messageKey, string message, string returnUrl, string messageTips, string culture)
        {
            HttpContext context = HttpContext.Current;
            context.Items[messageKey] = message;
            context.Items["ReturnUrl"] = returnUrl;
            context.Items["MessageTips"] = messageTips;
            context.Items["Culture"] = string.IsNullOrEmpty(culture) ? Thread.CurrentThread.CurrentUICulture.Name : culture;
            context.Server.Transfer(page);
        }

        /// <summary>
        /// 由链接文字和地址的交替列表生成链接的 HTML
        /// </summary>
        private static string BuildMessageTips(string[] urlList)
        {
            StringBuilder tips = new StringBuilder();
            for (int i = 0; i + 1 < urlList.Length; i += 2)
            {
                tips.AppendFormat("<a href=\"{0}\">{1}</a> ", HttpUtility.HtmlAttributeEncode(urlList[i + 1]), urlList[i]);
            }
            return tips.ToString();
        }

        #endregion
    }
}
