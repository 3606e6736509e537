using System;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 字段转换方法：由旧字段的值得到新字段值的字符串形式。
    /// </summary>
    public delegate string ConvertStringField(string fieldValue);

    public delegate string ConvertIntField(int fieldValue);

    public delegate string ConvertBooleanField(bool fieldValue);

    public delegate string ConvertDateTimeField(DateTime fieldValue);

    public delegate string ConvertNullableDateTimeField(Nullable<DateTime> fieldValue);

    public delegate string ConvertDecimalField(decimal fieldValue);

    public delegate string ConvertDoubleField(double fieldValue);

    /// <summary>
    /// 复杂关系的转换方法：由整条旧记录得到新字段值的字符串形式。
    /// </summary>
    public delegate string ConvertField(NullableDataReader rdrSource);
}
