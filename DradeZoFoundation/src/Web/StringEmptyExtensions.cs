namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 字符串是否为空
    /// </summary>
    public static class StringEmptyExtensions
    {
        public static bool IsEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
