/*
 * Copies contact records from the source PE_Contacter table into the target PE_Contacter table,
 * taking UserName from the source PE_User table rather than from the contact row. Upgrade logs a
 * start line, empties the target table and then calls AbstractTable.Upgrade. InsertRecord turns
 * one source row, read through a NullableDataReader, into a single hand-built INSERT statement and
 * executes it on the supplied target command. The constructor's paging settings and the count and
 * select texts all name the same table and the same ContacterID ascending order.
 */
using System;
using System.Text;
using System.Data.Common;

namespace SiteFactory.UpgradeDatabase
{
    public class ContacterTable : AbstractTable
    {
        /// <summary>
        /// Sets the paging fields inherited from AbstractTable: the whole PE_Contacter table, no
        /// filter, all columns, sorted by ContacterID ascending, which matches the order in
        /// SelectCommandText.
        /// </summary>
        public ContacterTable()
        {
            PageingTableName = "PE_Contacter";
            Filter = "";
            SortColumn = "ContacterID";
            Sorts = "ASC";
            StrColumn = "*";
        }

        public override bool IsPageingSelect
        {
            get { return true; }
        }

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
                return @"select count(*) from PE_Contacter";
            }
        }

        protected override string SelectCommandText
        {
            get
            {
                return @"select * from PE_Contacter order by ContacterID asc";
            }
        }

        public override bool Upgrade()
        {
            LogMessage.Append((DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级联系人信息....\r\n"));

            //初始化 清空新网站表数据
            ConnTarget.Open();
            // The target table is emptied before the base upgrade runs, so the inserted rows can
            // keep their source ContacterID values without meeting rows left from an earlier run.
            // The connection is opened and closed just for this delete.
            DbCommand cmdTarget1 = ConnTarget.CreateCommand();
            cmdTarget1.CommandText = "delete from PE_Contacter";
            cmdTarget1.ExecuteNonQuery();
            ConnTarget.Close();

            return base.Upgrade();
        }

        #region InsertRecord 插入记录

        /// <summary>
        /// 插入记录
        /// </summary>
        /// <param name="cmdTarget"></param>
        /// <param name="rdrSource"></param>
        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            // Kept in a local because it is used twice: as the key for the PE_User lookup and as
            // the first inserted value.
            int contacterId = rdrSource.GetInt32("ContacterID");

            DbCommand cmdUserName = ConnSourceTemp.CreateCommand();
            // The user name is fetched for each contact by a separate scalar query on
            // ConnSourceTemp. If several users share this ContacterID, the row that TOP 1 returns
            // is the one used.
            cmdUserName.CommandText = "Select top 1 UserName from PE_User where ContacterID = " + contacterId;

            object userName = cmdUserName.ExecuteScalar();

            // ExecuteScalar gives null when no user matches, and DBNull.Value.ToString() gives an
            // empty string, so a contact without a user gets '' as UserName. Single quotes are
            // doubled so the name fits inside the quoted literal built below; for example, O'Neil
            // becomes O''Neil.
            string userNameStr = userName == null ? "" : userName.ToString().Replace("'", "''");

            StringBuilder sb = new StringBuilder();
            // The column list and the VALUES list are parallel. Each column appended here must
            // have its value appended at the same position below, so adding or removing a column
            // means editing both lists together.
            sb.Append("INSERT INTO [PE_Contacter]");
            sb.Append(@"([ContacterID]");
            sb.Append(@",[UserName]");
            sb.Append(@",[ClientID]");
            sb.Append(@",[ParentID]");
            sb.Append(@",[UserType]");
            sb.Append(@",[TrueName]");
            sb.Append(@",[Sex]");
            sb.Append(@",[Title]");
            sb.Append(@",[Company]");
            sb.Append(@",[Department]");
            sb.Append(@",[Position]");
            sb.Append(@",[Operation]");
            sb.Append(@",[CompanyAddress]");
            sb.Append(@",[Email]");
            sb.Append(@",[Homepage]");
            sb.Append(@",[QQ]");
            sb.Append(@",[ICQ]");
            sb.Append(@",[MSN]");
            sb.Append(@",[Yahoo]");
            sb.Append(@",[UC]");
            sb.Append(@",[Aim]");
            sb.Append(@",[OfficePhone]");
            sb.Append(@",[PHS]");
            sb.Append(@",[Fax]");
            sb.Append(@",[NativePlace]");
            sb.Append(@",[Nation]");
            sb.Append(@",[Birthday]");
            sb.Append(@",[IDCard]");
            sb.Append(@",[Marriage]");
            sb.Append(@",[Family]");
            sb.Append(@",[Income]");
            sb.Append(@",[Education]");
            sb.Append(@",[GraduateFrom]");
            sb.Append(@",[InterestsOfLife]");
            sb.Append(@",[InterestsOfCulture]");
            sb.Append(@",[InterestsOfAmusement]");
            sb.Append(@",[InterestsOfSport]");
            sb.Append(@",[InterestsOfOther]");
            sb.Append(@",[CreateTime]");
            sb.Append(@",[UpdateTime]");
            sb.Append(@",[Owner])");
            sb.Append(@"VALUES");
            // Only ContacterID and UserName are formatted in this method. Every other value is
            // text returned by the NullableDataReader helpers and appended without added quotes,
            // so those helpers decide how each literal and each null is written.
            sb.Append(@"(" + contacterId);
            sb.Append(@",'" + userNameStr + "'");
            sb.Append(@"," + rdrSource.GetInt32("ClientID"));
            sb.Append(@"," + rdrSource.GetInt32("ParentID"));
            sb.Append(@"," + rdrSource.GetByte("UserType"));
            sb.Append(@"," + rdrSource.GetInsertString("TrueName"));
            sb.Append(@"," + rdrSource.GetInt16("Sex"));
            sb.Append(@"," + rdrSource.GetInsertString("Title"));
            sb.Append(@"," + rdrSource.GetInsertString("Company"));
            sb.Append(@"," + rdrSource.GetInsertString("Department"));
            sb.Append(@"," + rdrSource.GetInsertString("Position"));
            sb.Append(@"," + rdrSource.GetInsertString("Operation"));
            sb.Append(@"," + rdrSource.GetInsertString("CompanyAddress"));
            sb.Append(@"," + rdrSource.GetInsertString("Email"));
            sb.Append(@"," + rdrSource.GetInsertString("Homepage"));
            sb.Append(@"," + rdrSource.GetInsertString("QQ"));
            sb.Append(@"," + rdrSource.GetInsertString("ICQ"));
            sb.Append(@"," + rdrSource.GetInsertString("MSN"));
            sb.Append(@"," + rdrSource.GetInsertString("Yahoo"));
            sb.Append(@"," + rdrSource.GetInsertString("UC"));
            sb.Append(@"," + rdrSource.GetInsertString("Aim"));
            sb.Append(@"," + rdrSource.GetInsertString("OfficePhone"));
            sb.Append(@"," + rdrSource.GetInsertString("PHS"));
            sb.Append(@"," + rdrSource.GetInsertString("Fax"));
            sb.Append(@"," + rdrSource.GetInsertString("NativePlace"));
            sb.Append(@"," + rdrSource.GetInsertString("Nation"));
            sb.Append(@"," + rdrSource.GetInsertDateTime("Birthday"));
            sb.Append(@"," + rdrSource.GetInsertString("IDCard"));
            sb.Append(@"," + rdrSource.GetByte("Marriage"));
            // Family is the only text column here read with GetUnHtmlDecodeInsertString instead of
            // GetInsertString.
            sb.Append(@"," + rdrSource.GetUnHtmlDecodeInsertString("Family"));
            sb.Append(@"," + rdrSource.GetInt32("Income"));
            sb.Append(@"," + rdrSource.GetInt32("Education"));
            sb.Append(@"," + rdrSource.GetInsertString("GraduateFrom"));
            sb.Append(@"," + rdrSource.GetInsertString("InterestsOfLife"));
            sb.Append(@"," + rdrSource.GetInsertString("InterestsOfCulture"));
            sb.Append(@"," + rdrSource.GetInsertString("InterestsOfAmusement"));
            sb.Append(@"," + rdrSource.GetInsertString("InterestsOfSport"));
            sb.Append(@"," + rdrSource.GetInsertString("InterestsOfOther"));
            sb.Append(@"," + rdrSource.GetInsertNullableDateTime("CreateTime"));
            sb.Append(@"," + rdrSource.GetInsertNullableDateTime("UpdateTime"));
            sb.Append(@"," + rdrSource.GetInsertString("Owner"));
            sb.Append(@")");

            // cmdTarget comes from the caller; only its CommandText is set here, and the statement
            // is executed at once.
            cmdTarget.CommandText = sb.ToString();

            cmdTarget.ExecuteNonQuery();
        }

        #endregion

    }
}
