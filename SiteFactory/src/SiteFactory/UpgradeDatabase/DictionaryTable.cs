/*
 * Upgrades the dictionary table PE_Dictionary. It reads the rows with the highest FieldID first,
 * and for each one it rewrites FieldValue on the row that has the same TableName and FieldName,
 * collapsing "$$$" to "$". The class only fills in AbstractTable's hooks: the count and select
 * text, the per-row InsertRecord, and an OnRecordFinished step that adds two fixed category
 * entries. Upgrade writes a timestamped log line before handing over to the base class.
 */
using System;
using System.Data.Common;

namespace SiteFactory.UpgradeDatabase
{
    public class DictionaryTable : AbstractTable
    {
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级数据字典....\r\n");
            return base.Upgrade();
        }
        public override string NewTableName
        {
            get { return "PE_Dictionary"; }
        }

        protected string ConvertFieldValue(NullableDataReader rdrSource)
        {
            // Null or empty values pass through unchanged. Otherwise every "$$$" becomes "$", so
            // "a$$$b" becomes "a$b".
            string text = rdrSource.GetUnHtmlDecodeInsertString("FieldValue");
            if (!string.IsNullOrEmpty(text))
            {
                text = text.Replace("$$$", "$");
            }
            return text;
        }

        protected override string CountCommandText
        {
            get
            {
                return "SELECT COUNT(*) FROM PE_Dictionary";
            }
        }

        protected override string SelectCommandText
        {
            get
            {
                return "SELECT * FROM PE_Dictionary ORDER BY FieldID DESC";
            }
        }
 
        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            // Despite its name, this per-row hook issues an UPDATE keyed on TableName plus
            // FieldName, and a row with no match changes nothing. The converted value is joined in
            // without added quotes, so the helper's output has to be a complete SQL literal.
            cmdTarget.CommandText = "UPDATE PE_Dictionary SET FieldValue=" + ConvertFieldValue(rdrSource) +
                                    " WHERE TableName=" + rdrSource.GetInsertString("TableName") +
                                    " AND FieldName=" + rdrSource.GetInsertString("FieldName");
            cmdTarget.ExecuteNonQuery();

        }

        protected override void OnRecordFinished(EventArgs e)
        {
            DbCommand command = ConnTarget.CreateCommand();
            // Two INSERTs run as one batch. Each value list uses single "$" between items and "|"
            // between fields, the same form that ConvertFieldValue produces.
            command.CommandText = "INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'厂商分类', N'PE_Producer', N'ProducerType', N'大陆厂商|1|1$港台厂商|1|0$日韩厂商|1|0$欧美厂商|1|0$其他厂商|1|0$');INSERT [dbo].[PE_Dictionary] ([Title], [TableName], [FieldName], [FieldValue]) VALUES (N'品牌分类', N'PE_Trademark', N'TrademarkType', N'大陆品牌|1|1$港台品牌|1|0$日韩品牌|1|0$欧美品牌|1|0$其他品牌|1|0$')";
            command.ExecuteNonQuery();
        }

    }
}
