namespace DradeZo.Infrastructure.FulltextSearch.IndexManage
{
    /// <summary>
    /// 索引指令提供者的实现方式
    /// </summary>
    public enum IndexInstructionProviderImplementationType
    {
        /// <summary>
        /// 指令写入数据库并立即执行
        /// </summary>
        Database = 0
    }
}
