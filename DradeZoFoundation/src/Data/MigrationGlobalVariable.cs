namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 数据库升级的状态
    /// </summary>
    public static class MigrationGlobalVariable
    {
        /// <summary>
        /// 是否正在升级数据库（升级时不做启动后的初始化）
        /// </summary>
        public static bool IsDataBaseUpdate { get; set; }
    }
}
