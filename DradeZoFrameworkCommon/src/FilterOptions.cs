namespace DradeZo.Framework.Common
{
    /// <summary>
    /// StringHelper.GetHashKey 在计算前对文本的过滤。
    /// </summary>
    public enum FilterOptions
    {
        /// <summary>
        /// 去掉 HTML 标签、空白和标点，并转为小写。
        /// </summary>
        All = 1
    }
}
