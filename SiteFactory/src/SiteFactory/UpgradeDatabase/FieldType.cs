namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 字段类型：旧数据按此类型读出，再按此类型写成插入语句中的值。
    /// </summary>
    public enum FieldType
    {
        Boolean,
        DateTime,
        NullableDateTime,
        Decimal,
        Double,
        Byte,
        Int16,
        Int32,
        String,
        /// <summary>
        /// 不做 HTML 解码的字符串（内容、简介等 HTML 字段）。
        /// </summary>
        UnHtmlDecodeString
    }
}
