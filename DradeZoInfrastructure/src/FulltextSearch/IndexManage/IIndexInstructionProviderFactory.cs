/*
 * Declares how callers obtain an instruction provider; leaving out the argument requests the
 * Database implementation.
 */
namespace DradeZo.Infrastructure.FulltextSearch.IndexManage
{
    /// <summary>
    /// 创建索引指令提供者
    /// </summary>
    public interface IIndexInstructionProviderFactory
    {
        IIndexInstructionProvider CreateProvider(IndexInstructionProviderImplementationType implementationType = IndexInstructionProviderImplementationType.Database);
    }
}
