namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 静态页（页面缓存）任务的操作
    /// </summary>
    public enum ActionType
    {
        /// <summary>
        /// 删除页面
        /// </summary>
        Delete = 1,

        /// <summary>
        /// 生成页面（局部更新）
        /// </summary>
        PartialUpdate = 2,

        /// <summary>
        /// 只更新页面缓存
        /// </summary>
        CachePartialUpdate = 3,

        /// <summary>
        /// 删除页面文件并局部更新
        /// </summary>
        DelFileAndPartialUpdate = 4,

        /// <summary>
        /// 删除页面缓存并局部更新
        /// </summary>
        CacheDelAndPartialUpdate = 5,

        /// <summary>
        /// 更新节点页缓存
        /// </summary>
        UpdateCache = 6,

        /// <summary>
        /// 只更新节点数据缓存
        /// </summary>
        UpdateCacheDataOnly = 7
    }
}
