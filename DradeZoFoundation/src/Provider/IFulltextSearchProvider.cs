namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 全文检索的词库
    /// </summary>
    public interface IFulltextSearchProvider
    {
        /// <summary>
        /// 把关键词（逗号或空格分隔）加入检索词库
        /// </summary>
        void AddFullTextByKeyword(string keywords);
    }
}
