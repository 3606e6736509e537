namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 插入语句中字段值的写法（按目标数据库）。
    /// </summary>
    public interface IFieldStrategy
    {
        /// <summary>
        /// 由旧记录和字段关系得到插入语句中的值。
        /// </summary>
        string GetSqlFromFieldValue(NullableDataReader rdrSource, Relation relation);
    }
}
