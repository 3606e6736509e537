using System.Globalization;

namespace DradeZo.TemplateEngine
{
    /// <summary>
    /// 资源字符串的格式化：按当前区域性填入参数。
    /// </summary>
    public static class ResourceUtilities
    {
        /// <summary>
        /// 用参数填充资源中的格式字符串
        /// </summary>
        /// <param name="format">资源中的格式字符串</param>
        /// <param name="args">参数</param>
        /// <returns>填充后的字符串</returns>
        public static string FormatString(string format, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, format, args);
        }
    }
}
