using DradeZo.Infrastructure.FulltextSearch;

namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 智能库（知识库）的全文搜索
    /// </summary>
    public interface IKnowledgeRepositorySearchProvider
    {
        /// <summary>
        /// 索引中是否有可搜索的内容
        /// </summary>
        bool ContainSearchItem();

        /// <summary>
        /// 按 searchInfo 搜索，结果写入 searchInfo
        /// </summary>
        void SearchContent(SearchInfo searchInfo);
    }
}
