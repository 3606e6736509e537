using System;
using System.Text.RegularExpressions;
using NSoup;
using DradeZo.Foundation.Utilities;

namespace DradeZo.Foundation.Power
{
    /// <summary>
    /// 模板中使用的字符串处理
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// 去掉末尾的 end（如 ".html"）；不以 end 结尾时原样返回
        /// </summary>
        public static string TrimEndString(string value, string end)
        {
            return value != null && !string.IsNullOrEmpty(end) && value.EndsWith(end) ? value.Substring(0, value.Length - end.Length) : value;
        }

        /// <summary>
        /// 去掉开头连续出现的 start，代之以 replacement
        /// </summary>
        public static string TrimStarString(this string value, string start = " ", string replacement = "")
        {
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(start))
            {
                return value;
            }
            var index = 0;
            while (string.CompareOrdinal(value, index, start, 0, start.Length) == 0)
            {
                index += start.Length;
            }
            return index == 0 ? value : replacement + value.Substring(index);
        }

        /// <summary>
        /// 去掉 HTML 标签，只留文字
        /// </summary>
        public static string RemoveHtml(this string value)
        {
            return string.IsNullOrEmpty(value) ? value : NSoupClient.Parse(value).Text();
        }

        /// <summary>
        /// 截取前 length 个字符，截去时加上 substitute；clearSpacesDemand 为 true 时先去掉空白
        /// </summary>
        public static string CutText(this string value, int length, string substitute = "...", bool clearSpacesDemand = false)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            if (clearSpacesDemand)
            {
                value = Regex.Replace(value, @"\s+", string.Empty);
            }
            return length > 0 && value.Length > length ? value.Substring(0, length) + substitute : value;
        }

        public static string CutText(this string value, int length, bool clearSpacesDemand)
        {
            return CutText(value, length, "...", clearSpacesDemand);
        }

        /// <summary>
        /// 去掉 URL 参数中能跳出脚本字符串或标签的字符（引号、尖括号、括号、分号、反斜杠）
        /// </summary>
        public static string FilterUrlXss(this string value)
        {
            return string.IsNullOrEmpty(value) ? value : Regex.Replace(value, @"[<>""'`();\\]", string.Empty);
        }

        /// <summary>
        /// 遮盖手机号（中间四位）与身份证号（出生日期等八位）
        /// </summary>
        public static string MaskingSensitiveInformation(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            value = Regex.Replace(value, @"(?<!\d)(\d{6})\d{8}(\d{3}[\dXx])(?!\d)", "$1********$2");
            return Regex.Replace(value, @"(?<!\d)(1\d{2})\d{4}(\d{4})(?!\d)", "$1****$2");
        }

        /// <summary>
        /// 站内地址加上默认站点的域名
        /// </summary>
        public static string GetAbsoluteUrl(this string url)
        {
            return PathHelper.GetAbsoluteUrl(url);
        }

        /// <summary>
        /// 用于显示：路径中的内部替换标记 $ 换为上传目录（小写）的站内地址；图片（isPic）显示为默认站点下的绝对地址
        /// </summary>
        public static string ReplaceToUploadDirectoryLowerForShow(this string value, bool isPic = false)
        {
            if (string.IsNullOrEmpty(value) || !value.Contains("$"))
            {
                return value;
            }
            var url = "/" + value.Replace("$", Config.GlobalUploadConfig.Instance.UploadDirectory.ToLowerInvariant()).TrimStart('/');
            return isPic ? PathHelper.GetAbsoluteUrl(url) : url;
        }

        /// <summary>
        /// 在地址后接上路径，之间只留一个斜杠；路径本身是完整地址时返回路径
        /// </summary>
        public static string AppendUrl(this string baseUrl, string path)
        {
            if (string.IsNullOrEmpty(path) || Uri.TryCreate(path, UriKind.Absolute, out var absolute) && absolute.Scheme.StartsWith("http"))
            {
                return string.IsNullOrEmpty(path) ? baseUrl : path;
            }
            return (baseUrl ?? string.Empty).TrimEnd('/') + "/" + path.TrimStart('/');
        }
    }
}
