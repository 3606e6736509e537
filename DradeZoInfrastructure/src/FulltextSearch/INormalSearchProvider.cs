namespace DradeZo.Infrastructure.FulltextSearch
{
    /// <summary>
    /// 普通（数据库）搜索提供者：每个模块为自己的一种内容实现
    /// </summary>
    public interface INormalSearchProvider
    {
        /// <summary>
        /// 提供者对应的内容模型类型名称
        /// </summary>
        string NormalSearchProviderMoldName { get; }

        /// <summary>
        /// 提供者显示名称
        /// </summary>
        string NormalSearchProviderDisplayName { get; }

        /// <summary>
        /// 是否是授权者模块
        /// </summary>
        bool IsLicenseModule();

        /// <summary>
        /// 搜索，结果写入 searchInfo
        /// </summary>
        void Search(SearchInfo searchInfo, string contentModelRelation, string nodeScope);
    }
}
