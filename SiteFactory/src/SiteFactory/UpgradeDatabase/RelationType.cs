namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 新旧字段关系类型。
    /// </summary>
    public enum RelationType
    {
        /// <summary>
        /// 复制旧字段的值。
        /// </summary>
        Copy,
        /// <summary>
        /// 每条记录写入同一个初始值。
        /// </summary>
        Init,
        /// <summary>
        /// 旧字段的值经转换方法转换。
        /// </summary>
        Convert,
        /// <summary>
        /// 由整条旧记录算出值。
        /// </summary>
        Complex
    }
}
