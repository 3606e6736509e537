using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Config;

namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 智能库（知识库）的设置
    /// </summary>
    [DisplayName("智能库配置")]
    public class KnowledgeRepositoryConfig : BaseConfig<KnowledgeRepositoryConfig>
    {
        /// <summary>
        /// 智能库使用的内容模型，0 为未设置
        /// </summary>
        [Integer("内容模型Id")]
        public int ContentMoldId { get; set; }
    }
}
