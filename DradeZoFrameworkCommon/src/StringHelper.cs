using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace DradeZo.Framework.Common
{
    /// <summary>
    /// 字符串处理：截取、列表、MD5、Base64、XSS 过滤。
    /// </summary>
    public static class StringHelper
    {
        private static readonly Regex s_XssTags = new Regex(@"<\s*(script|iframe|frame|frameset|object|embed|applet|style|meta|link|base)\b[^>]*>(.*?<\s*/\s*\1\s*>)?", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex s_XssCloseTags = new Regex(@"<\s*/\s*(script|iframe|frame|frameset|object|embed|applet|style|meta|link|base)\s*>", RegexOptions.IgnoreCase);
        private static readonly Regex s_XssEvents = new Regex(@"\s+on\w+\s*=\s*(""[^""]*""|'[^']*'|[^\s>]+)", RegexOptions.IgnoreCase);
        private static readonly Regex s_XssProtocols = new Regex(@"(javascript|vbscript)\s*:|expression\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex s_HtmlTags = new Regex(@"<[^>]*>");

        /// <summary>
        /// 以逗号为分隔符追加到列表。
        /// </summary>
        public static void AppendString(this StringBuilder sb, string append)
        {
            AppendString(sb, append, ",");
        }

        /// <summary>
        /// 追加到列表：sb 不为空时先追加分隔符，所以结果不以分隔符开头或结尾。
        /// </summary>
        public static void AppendString(this StringBuilder sb, string append, string split)
        {
            if (sb.Length > 0)
            {
                sb.Append(split);
            }
            sb.Append(append);
        }

        /// <summary>
        /// 以逗号分隔的 FoundCharInArr。
        /// </summary>
        public static bool FoundCharInArr(string checkStr, string findStr)
        {
            return FoundCharInArr(checkStr, findStr, ",");
        }

        /// <summary>
        /// 判断两个以 split 分隔的列表是否有相同（区分大小写）的一项，如栏目权限列表 "3,7" 中
        /// 是否有栏目路径 "0,3,12" 中的某个栏目。findStr 只有一项时即判断它是否在 checkStr 中。
        /// </summary>
        public static bool FoundCharInArr(string checkStr, string findStr, string split)
        {
            if (string.IsNullOrEmpty(checkStr) || string.IsNullOrEmpty(findStr))
            {
                return false;
            }
            string[] checkItems = checkStr.Split(new[] { split }, StringSplitOptions.None);
            foreach (string item in findStr.Split(new[] { split }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (Array.IndexOf(checkItems, item) >= 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 截取前 length 个字符，被截断时加上 tail。
        /// </summary>
        public static string SubString(string text, int length, string tail)
        {
            if (string.IsNullOrEmpty(text) || text.Length <= length)
            {
                return text ?? string.Empty;
            }
            return text.Substring(0, Math.Max(length, 0)) + tail;
        }

        /// <summary>
        /// 模板里以文本传入长度的 SubString。
        /// </summary>
        public static string CutString(string text, string length, string tail)
        {
            return SubString(text, DataConverter.CLng(length), tail);
        }

        /// <summary>
        /// SubString 计算的长度（字符数），null 为 0。
        /// </summary>
        public static int SubStringLength(string text)
        {
            return string.IsNullOrEmpty(text) ? 0 : text.Length;
        }

        /// <summary>
        /// 把连续的 oldChar 换成一个 newChar，首尾的也保留一个，如 "a||b|" 换 '|' 为 ' ' 得到 "a b "，"//News//" 得到 "/News/"。
        /// </summary>
        public static string ReplaceDoubleChar(string source, char oldChar, char newChar)
        {
            if (string.IsNullOrEmpty(source))
            {
                return string.Empty;
            }
            return Regex.Replace(source, Regex.Escape(oldChar.ToString()) + "+", newChar.ToString().Replace("$", "$$"));
        }

        /// <summary>
        /// 不区分大小写的替换。
        /// </summary>
        public static string ReplaceIgnoreCase(string source, string oldValue, string newValue)
        {
            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(oldValue))
            {
                return source;
            }
            return Regex.Replace(source, Regex.Escape(oldValue), (newValue ?? string.Empty).Replace("$", "$$"), RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// UTF-8 文本的 MD5，32 位小写十六进制。密码以此形式保存。
        /// </summary>
        public static string MD5(string input)
        {
            return MD5(input, Encoding.UTF8);
        }

        /// <summary>
        /// GB2312 文本的 MD5，32 位小写十六进制；第 9 到 24 位即 16 位形式。
        /// </summary>
        public static string MD5GB2312(string input)
        {
            return MD5(input, Encoding.GetEncoding("gb2312"));
        }

        /// <summary>
        /// 比较保存的 MD5 和算出的 32 位 MD5（不分大小写）；保存的是 16 位形式时与其中间 16 位比较。
        /// </summary>
        public static bool ValidateMD5(string password, string md5Value)
        {
            if (string.IsNullOrEmpty(password) || string.IsNullOrEmpty(md5Value))
            {
                return false;
            }
            if (password.Length == 16 && md5Value.Length == 32)
            {
                md5Value = md5Value.Substring(8, 16);
            }
            return string.Equals(password, md5Value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// UTF-8 文本的 Base64 编码。
        /// </summary>
        public static string Base64StringEncode(string input)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(input ?? string.Empty));
        }

        /// <summary>
        /// Base64 解码为 UTF-8 文本，不是 Base64 时得到空字符串。
        /// </summary>
        public static string Base64StringDecode(string input)
        {
            try
            {
                return Encoding.UTF8.GetString(Convert.FromBase64String(input ?? string.Empty));
            }
            catch (FormatException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 去掉 HTML 中可执行脚本的部分：script、iframe、object 等标签，on* 事件属性，
        /// javascript:/vbscript: 地址和 CSS expression()。其余 HTML 保留。
        /// </summary>
        public static string RemoveXss(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return string.Empty;
            }
            html = s_XssTags.Replace(html, string.Empty);
            html = s_XssCloseTags.Replace(html, string.Empty);
            html = s_XssEvents.Replace(html, string.Empty);
            return s_XssProtocols.Replace(html, string.Empty);
        }

        /// <summary>
        /// 读取 App_GlobalResources 中 classKey 资源文件的 resourceKey 文本。
        /// </summary>
        public static string GetGlobalString(string classKey, string resourceKey)
        {
            return HttpContext.GetGlobalResourceObject(classKey, resourceKey) as string ?? string.Empty;
        }

        /// <summary>
        /// 文本的散列键，用来找出重复的标题。FilterOptions.All 先去掉 HTML 标签、空白和标点并转为小写，
        /// 所以只在这些方面不同的文本得到同一个键。
        /// </summary>
        public static long GetHashKey(string text, FilterOptions options)
        {
            text = text ?? string.Empty;
            if (options == FilterOptions.All)
            {
                StringBuilder sb = new StringBuilder(text.Length);
                foreach (char c in s_HtmlTags.Replace(HttpUtility.HtmlDecode(text), string.Empty))
                {
                    if (char.IsLetterOrDigit(c))
                    {
                        sb.Append(char.ToLowerInvariant(c));
                    }
                }
                text = sb.ToString();
            }
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                return BitConverter.ToInt64(md5.ComputeHash(Encoding.UTF8.GetBytes(text)), 0);
            }
        }

        private static string MD5(string input, Encoding encoding)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                byte[] hash = md5.ComputeHash(encoding.GetBytes(input ?? string.Empty));
                StringBuilder sb = new StringBuilder(32);
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2", CultureInfo.InvariantCulture));
                }
                return sb.ToString();
            }
        }
    }
}
