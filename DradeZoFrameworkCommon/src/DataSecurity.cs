/*
 * Groups text helpers for output encoding (HTML, XML, URL and JavaScript), for stripping a fixed
 * set of characters from input, and for making random strings. Random strings pick each character
 * through NextIndex, which reads four bytes from one shared cryptographic generator under a lock.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace DradeZo.Framework.Common
{
    /// <summary>
    /// 输出编码、输入过滤和随机字符串。
    /// </summary>
    public static class DataSecurity
    {
        /// <summary>
        /// There are 62 characters, and NextIndex picks among them by remainder: a draw of 1000
        /// gives 1000 % 62 = 8, the letter 'i'.
        /// </summary>
        private const string RandomChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

        // Characters FilterBadChar removes. The single quote is kept: callers that place the
        // result in a quoted SQL literal double it themselves.
        private const string BadChars = "<>\"%;()&+\\*";

        private static readonly RandomNumberGenerator s_Random = new RNGCryptoServiceProvider();

        /// <summary>
        /// HTML 编码，null 得到空字符串。
        /// </summary>
        public static string HtmlEncode(string text)
        {
            return string.IsNullOrEmpty(text) ? string.Empty : HttpUtility.HtmlEncode(text);
        }

        /// <summary>
        /// HTML 解码，null 得到空字符串。
        /// </summary>
        public static string HtmlDecode(string text)
        {
            return string.IsNullOrEmpty(text) ? string.Empty : HttpUtility.HtmlDecode(text);
        }

        /// <summary>
        /// XML 编码：&amp; &lt; &gt; " ' 换成实体，HtmlDecode 可还原。
        /// </summary>
        public static string XmlEncode(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            // & is replaced first so the entities added after it are not escaped again: "a<b"
            // becomes "a&lt;b", not "a&amp;lt;b".
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
        }

        /// <summary>
        /// 对一个值做 URL 编码：路径和查询字符 / : ? = 保留，&amp; 和 # 等其余非字母数字字符按 UTF-8 编码。
        /// </summary>
        public static string UrlEncode(string url)
        {
            return UrlEncode(url, false);
        }

        /// <summary>
        /// URL 编码。isFullUrl 为 true 时把文本当作完整地址，查询串的 &amp; 也保留。
        /// </summary>
        public static string UrlEncode(string url, bool isFullUrl)
        {
            if (string.IsNullOrEmpty(url))
            {
                return string.Empty;
            }
            // A full URL also keeps & so its query separators survive; - _ . ~ / : ? = are kept in
            // both modes.
            string keep = isFullUrl ? "-_.~/:?=&" : "-_.~/:?=";
            StringBuilder sb = new StringBuilder(url.Length);
            foreach (char c in url)
            {
                // The c < 128 test keeps only ASCII letters and digits; char.IsLetterOrDigit alone
                // would let non-ASCII letters through unencoded.
                if ((c < 128 && char.IsLetterOrDigit(c)) || keep.IndexOf(c) >= 0)
                {
                    sb.Append(c);
                }
                else
                {
                    // Every other character becomes its UTF-8 bytes in uppercase hex: a space
                    // gives "%20" and "é" gives "%C3%A9".
                    foreach (byte b in Encoding.UTF8.GetBytes(c.ToString()))
                    {
                        sb.Append('%').Append(b.ToString("X2", CultureInfo.InvariantCulture));
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 去掉可用于注入的字符 &lt; &gt; " % ; ( ) &amp; + \ *，null 原样返回。
        /// </summary>
        public static string FilterBadChar(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                // Unlike the encoders, this returns null as null rather than as an empty string.
                return text;
            }
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if (BadChars.IndexOf(c) < 0)
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 转义为可放在 JavaScript 单引号或双引号字符串中的文本。
        /// </summary>
        public static string ConvertToJavaScript(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            // Backslashes are doubled first so the backslashes added by the later replacements are
            // not doubled again; a"b becomes a\"b.
            return text.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        /// <summary>
        /// 由字母和数字组成的随机字符串。
        /// </summary>
        public static string MakeRandomString(int length)
        {
            return MakeRandomString(RandomChars, length);
        }

        /// <summary>
        /// 由 chars 中的字符组成的随机字符串。
        /// </summary>
        public static string MakeRandomString(string chars, int length)
        {
            // A length of zero gives an empty string; an empty chars would make NextIndex divide
            // by zero.
            StringBuilder sb = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                sb.Append(chars[NextIndex(chars.Length)]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 上传文件的随机名：当前时间 yyyyMMddHHmmss 加三位随机数字，共 17 位数字。
        /// </summary>
        public static string MakeFileRndName()
        {
            // Only these three digits come from the generator, so two names made in the same
            // second differ only in them.
            return DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + MakeRandomString("0123456789", 3);
        }

        private static int NextIndex(int count)
        {
            byte[] bytes = new byte[4];
            lock (s_Random)
            {
                s_Random.GetBytes(bytes);
            }
            // The four bytes are read as one uint, and its remainder by count is an index from 0
            // to count - 1.
            return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)count);
        }
    }
}
