/*
 * Exposes the configured knowledge repository content model id as an injectable service, read from
 * the shared config singleton on each call.
 */
using DradeZo.Foundation.Abstractions;

namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 智能库（知识库）
    /// </summary>
    public class KnowledgeRepositoryHelper : IInjectedService
    {
        /// <summary>
        /// 智能库使用的内容模型Id，0 为未设置
        /// </summary>
        public int GetKnowledgeRepositoryMoldId()
        {
            return KnowledgeRepositoryConfig.Instance.ContentMoldId;
        }
    }
}
