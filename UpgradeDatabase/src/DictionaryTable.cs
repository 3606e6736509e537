/*
 * Rewrites FieldValue in existing PE_Dictionary target rows instead of inserting new ones. The
 * base works with the count and select queries here, and InsertRecord handles each source row by
 * issuing an UPDATE matched on TableName and FieldName, setting FieldValue to the source value
 * with every "$$$" collapsed to "$".
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;

namespace UpgradeDatabase
{
    /// <summary>
    /// 表PE_Dictionary => PE_Dictionary
    /// </summary>
    public class DictionaryTable : AbstractTable
    {
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级数据字典....\r\n");
            return base.Upgrade();
        }

        //迁移表名
        public override string NewTableName
        {
            get { return "PE_Dictionary"; }
        }

        /// <summary>
        /// 转换模型字段
        /// </summary>
        /// <param name="rdrSource"></param>
        /// <returns></returns>
        protected string ConvertFieldValue(NullableDataReader rdrSource)
        {
            string fieldValue = rdrSource.GetInsertString("FieldValue");

            // Null or empty values skip the replacement and are returned unchanged.
            if (!string.IsNullOrEmpty(fieldValue))
            {
                // All occurrences are replaced, so "a$$$b$$$c" becomes "a$b$c".
                fieldValue = fieldValue.Replace("$$$", "$");
            }

            return fieldValue;
        }

        protected override string CountCommandText
        {
            get { return "SELECT COUNT(*) FROM PE_Dictionary"; }
        }

        //查询语句
        protected override string SelectCommandText
        {
            // Rows come newest FieldID first, so if two source rows share TableName and FieldName,
            // the one with the lower FieldID is written last and its value remains.
            get { return "SELECT * FROM PE_Dictionary ORDER BY FieldID DESC"; }
        }

        /// <summary>
        /// 用当前行更新迁移表
        /// </summary>
        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            //进行类型转换
            cmdTarget.CommandText = "UPDATE PE_Dictionary SET FieldValue=" + ConvertFieldValue(rdrSource)
                                                  + " WHERE TableName=" + rdrSource.GetInsertString("TableName")
                                                  + " AND FieldName=" + rdrSource.GetInsertString("FieldName");
            // A source row with no matching target row updates nothing, and no error is raised for
            // it.
            cmdTarget.ExecuteNonQuery();
        }

    }
}
