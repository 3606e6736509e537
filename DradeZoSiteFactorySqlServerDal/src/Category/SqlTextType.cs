namespace DradeZo.SiteFactory.SqlServerDal.Category
{
    /// <summary>
    /// 字段值写入 SQL 语句的方式：数值原样写入，文本加引号。BaseCategory 以 Text 标记文本字段，CreateSql 以 String
    /// 判断，两者为同一值。
    /// </summary>
    public enum SqlTextType
    {
        Numerical,
        Text,
        String = Text
    }
}
