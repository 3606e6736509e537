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
    }
}
