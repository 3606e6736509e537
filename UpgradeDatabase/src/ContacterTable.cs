/*
 * Migrates PE_Contacter rows one at a time into the target PE_Contacter table. Upgrade empties the
 * target table before handing over to base.Upgrade. InsertRecord builds one INSERT per source row,
 * keeping ContacterID and filling UserName from a source PE_User row that points to the contacter.
 */
namespace UpgradeDatabase
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Text;

    public class ContacterTable : AbstractTable
    {
        public override string NewTableName
        {
            get
            {
                return "PE_Contacter";
            }
        }

        protected override string CountCommandText
        {
            get
            {
                return "select count(*) from PE_Contacter";
            }
        }

        protected override string SelectCommandText
        {
            get
            {
                return "select * from PE_Contacter order by ContacterID asc";
            }
        }

        /// <summary>
        /// Deletes every row of the target PE_Contacter before delegating, so the target ends up
        /// holding only migrated rows. The method opens the target connection itself and closes it
        /// again before base.Upgrade runs.
        /// </summary>
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级联系人信息....\r\n");
            base.ConnTarget.Open();
            DbCommand command = base.ConnTarget.CreateCommand();
            command.CommandText = "delete from PE_Contacter";
            command.ExecuteNonQuery();
            base.ConnTarget.Close();
            return base.Upgrade();
        }

        /// <summary>
        /// Copies one source contacter. UserName comes from the first PE_User row whose ContacterID
        /// matches, and TOP 1 without ORDER BY leaves open which user that is when several match.
        /// No match makes ExecuteScalar return null and the name empty. A NULL UserName gives
        /// DBNull, whose ToString is also empty.
        /// </summary>
        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            int num = rdrSource.GetInt32("ContacterID");
            DbCommand command = base.ConnSourceTemp.CreateCommand();
            command.CommandText = "Select top 1 UserName from PE_User where ContacterID = " + num.ToString();
            object obj2 = command.ExecuteScalar();
            string str = (obj2 == null) ? "" : obj2.ToString();
            StringBuilder builder = new StringBuilder();
            // Column names here and values below are appended in matching order, so a new column
            // must go at the same position in both lists.
            builder.Append("INSERT INTO [PE_Contacter]");
            builder.Append("([ContacterID]");
            builder.Append(",[UserName]");
            builder.Append(",[ClientID]");
            builder.Append(",[ParentID]");
            builder.Append(",[UserType]");
            builder.Append(",[TrueName]");
            builder.Append(",[Sex]");
            builder.Append(",[Title]");
            builder.Append(",[Company]");
            builder.Append(",[Department]");
            builder.Append(",[Position]");
            builder.Append(",[Operation]");
            builder.Append(",[CompanyAddress]");
            builder.Append(",[Email]");
            builder.Append(",[Homepage]");
            builder.Append(",[QQ]");
            builder.Append(",[ICQ]");
            builder.Append(",[MSN]");
            builder.Append(",[Yahoo]");
            builder.Append(",[UC]");
            builder.Append(",[Aim]");
            builder.Append(",[OfficePhone]");
            builder.Append(",[PHS]");
            builder.Append(",[Fax]");
            builder.Append(",[NativePlace]");
            builder.Append(",[Nation]");
            builder.Append(",[Birthday]");
            builder.Append(",[IDCard]");
            builder.Append(",[Marriage]");
            builder.Append(",[Family]");
            builder.Append(",[Income]");
            builder.Append(",[Education]");
            builder.Append(",[GraduateFrom]");
            builder.Append(",[InterestsOfLife]");
            builder.Append(",[InterestsOfCulture]");
            builder.Append(",[InterestsOfAmusement]");
            builder.Append(",[InterestsOfSport]");
            builder.Append(",[InterestsOfOther]");
            builder.Append(",[CreateTime]");
            builder.Append(",[UpdateTime]");
            builder.Append(",[Owner])");
            builder.Append("VALUES");
            // ContacterID is written as is, so target ids equal source ids. Numeric columns are
            // appended bare, and text columns go through GetInsertString.
            builder.Append("(" + num);
            builder.Append(",'" + str.Replace("'", "''") + "'");
            builder.Append("," + rdrSource.GetInt32("ClientID"));
            builder.Append("," + rdrSource.GetInt32("ParentID"));
            // UserType and Marriage are read as bytes, and Sex is read as Int16.
            builder.Append("," + rdrSource.GetByte("UserType"));
            builder.Append("," + rdrSource.GetInsertString("TrueName"));
            builder.Append("," + rdrSource.GetInt16("Sex"));
            builder.Append("," + rdrSource.GetInsertString("Title"));
            builder.Append("," + rdrSource.GetInsertString("Company"));
            builder.Append("," + rdrSource.GetInsertString("Department"));
            builder.Append("," + rdrSource.GetInsertString("Position"));
            builder.Append("," + rdrSource.GetInsertString("Operation"));
            builder.Append("," + rdrSource.GetInsertString("CompanyAddress"));
            builder.Append("," + rdrSource.GetInsertString("Email"));
            builder.Append("," + rdrSource.GetInsertString("Homepage"));
            builder.Append("," + rdrSource.GetInsertString("QQ"));
            builder.Append("," + rdrSource.GetInsertString("ICQ"));
            builder.Append("," + rdrSource.GetInsertString("MSN"));
            builder.Append("," + rdrSource.GetInsertString("Yahoo"));
            builder.Append("," + rdrSource.GetInsertString("UC"));
            builder.Append("," + rdrSource.GetInsertString("Aim"));
            builder.Append("," + rdrSource.GetInsertString("OfficePhone"));
            builder.Append("," + rdrSource.GetInsertString("PHS"));
            builder.Append("," + rdrSource.GetInsertString("Fax"));
            builder.Append("," + rdrSource.GetInsertString("NativePlace"));
            builder.Append("," + rdrSource.GetInsertString("Nation"));
            // Birthday uses GetInsertDateTime, while CreateTime and UpdateTime use
            // GetInsertNullableDateTime.
            builder.Append("," + rdrSource.GetInsertDateTime("Birthday"));
            builder.Append("," + rdrSource.GetInsertString("IDCard"));
            builder.Append("," + rdrSource.GetByte("Marriage"));
            builder.Append("," + rdrSource.GetInsertString("Family"));
            builder.Append("," + rdrSource.GetInt32("Income"));
            builder.Append("," + rdrSource.GetInt32("Education"));
            builder.Append("," + rdrSource.GetInsertString("GraduateFrom"));
            builder.Append("," + rdrSource.GetInsertString("InterestsOfLife"));
            builder.Append("," + rdrSource.GetInsertString("InterestsOfCulture"));
            builder.Append("," + rdrSource.GetInsertString("InterestsOfAmusement"));
            builder.Append("," + rdrSource.GetInsertString("InterestsOfSport"));
            builder.Append("," + rdrSource.GetInsertString("InterestsOfOther"));
            builder.Append("," + rdrSource.GetInsertNullableDateTime("CreateTime"));
            builder.Append("," + rdrSource.GetInsertNullableDateTime("UpdateTime"));
            builder.Append("," + rdrSource.GetInsertString("Owner"));
            builder.Append(")");
            cmdTarget.CommandText = builder.ToString();
            cmdTarget.ExecuteNonQuery();
        }
    }
}
