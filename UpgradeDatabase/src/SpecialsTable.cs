/*
 * Copies old PE_Special rows into PE_Specials, in SpecialID order, after emptying the target
 * table. Each row becomes one INSERT statement. The old channel id is stored as the special
 * category, and the directory is reused as the identifier. Template path, list page settings and
 * postfix get fixed empty or zero values.
 */
using System;
using System.Text;
using System.Data.Common;

namespace UpgradeDatabase
{
    public class SpecialsTable : AbstractTable
    {
        public override string NewTableName
        {
            get { return "PE_Specials"; }
        }

        protected override string CountCommandText
        {
            get { return "select count(*) from PE_Special"; }
        }

        protected override string SelectCommandText
        {
            get { return "select * from PE_Special order by SpecialID asc"; }
        }

        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级专题....\r\n");
            // The old SpecialID is kept as the new key, so existing rows are deleted first to
            // avoid key clashes on a rerun.
            ClearTable();
            return base.Upgrade();

        }

        protected void ClearTable()
        {
            ConnTarget.Open();
            DbCommand cmdDelete = ConnTarget.CreateCommand();
            cmdDelete.CommandText = "delete from " + NewTableName;
            cmdDelete.ExecuteNonQuery();
            ConnTarget.Close();
        }

        /// <summary>
        /// The column list and the appended values must stay in the same order, sixteen each. The
        /// Get* results are pasted straight into the SQL text, so GetInsertString and
        /// GetInsertBoolean have to return ready-to-use literals.
        /// </summary>
        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("INSERT INTO PE_Specials (");
            sb.Append("SpecialID, SpecialName, SpecialCategoryID, SpecialDir, SpecialIdentifier, SpecialPic, ");
            sb.Append("SpecialTips, SpecialTemplatePath, IsElite, OrderId, OpenType,");
            sb.Append(" Description, IsCreateListPage, ListPageSavePathType,ListPagePostfix,Custom_Content");
            sb.Append(") VALUES (");
            sb.Append(rdrSource.GetInt32("SpecialID"));
            sb.Append(",");
            sb.Append(rdrSource.GetInsertString("SpecialName"));
            sb.Append(",");
            sb.Append(rdrSource.GetInt32("ChannelID"));
            sb.Append(",");
            sb.Append(rdrSource.GetInsertString("SpecialDir"));
            sb.Append(",");
            // SpecialDir is written a second time, this time as SpecialIdentifier.
            sb.Append(rdrSource.GetInsertString("SpecialDir"));
            sb.Append(",");
            sb.Append(rdrSource.GetInsertString("SpecialPicUrl"));
            sb.Append(",");
            sb.Append(rdrSource.GetInsertString("Tips"));
            sb.Append(",");
            sb.Append("''");
            sb.Append(",");
            sb.Append(rdrSource.GetInsertBoolean("IsElite"));
            sb.Append(",");
            sb.Append(rdrSource.GetInt32("OrderID"));
            sb.Append(",");
            sb.Append(rdrSource.GetInt32("OpenType"));
            sb.Append(",");
            sb.Append(rdrSource.GetInsertString("ReadMe"));
            sb.Append(",");
            // These two zeros are IsCreateListPage and ListPageSavePathType; the '' that follows
            // is ListPagePostfix.
            sb.Append("0");
            sb.Append(",");
            sb.Append("0");
            sb.Append(",");
            sb.Append("'',");
            sb.Append(rdrSource.GetInsertString("Custom_Content"));
            sb.Append(")");
            cmdTarget.CommandText = sb.ToString();
            cmdTarget.ExecuteNonQuery();
        }
    }
}
