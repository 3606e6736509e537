using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.CommonModel;

namespace DradeZo.SiteFactory.SqlServerDal.Contents
{
    /// <summary>
    /// 模型表的语句
    /// </summary>
    public static partial class Query
    {
        /// <summary>
        /// 为模型表添加字段的语句：日期为 datetime，多行文本和附件为 ntext，其余为 nvarchar(255)
        /// </summary>
        public static string GetAddColumnToTableSql(FieldInfo fieldInfo, string tableName)
        {
            string columnType;
            switch (fieldInfo.FieldType)
            {
                case FieldType.DateTimeType:
                    columnType = "[datetime]";
                    break;
                case FieldType.MultipleTextType:
                case FieldType.FileType:
                    columnType = "[ntext]";
                    break;
                default:
                    columnType = "[nvarchar](255)";
                    break;
            }
            return "ALTER TABLE [" + tableName + "] ADD [" + fieldInfo.FieldName + "] " + columnType + " NULL";
        }
    }
}
