/*
 * Builds the target courier list from the distinct non-null ExpressCompany names in the source
 * PE_DeliverItem table. Upgrade first adds an ExpressCompany column to the target PE_DeliverItem,
 * which is one of the columns DeliverItemTable maps. The base upgrade then passes each distinct
 * name to InsertRecord as one PE_Courier row, and OnRecordFinished numbers the couriers and sets
 * their status.
 */
using System;
using System.Text;
using DradeZo.Framework.Common;
using System.Data.Common;
using System.Data;
using System.Data.SqlClient;

namespace SiteFactory.UpgradeDatabase
{
    public class CourierTable : AbstractTable
    {
        protected override string SelectCommandText
        {
            get { return "SELECT DISTINCT(ExpressCompany) FROM PE_DeliverItem WHERE ExpressCompany IS NOT NULL"; }
        }

        protected override string CountCommandText
        {
            get { return "SELECT COUNT(DISTINCT(ExpressCompany)) FROM PE_DeliverItem WHERE ExpressCompany IS NOT NULL"; }
        }

        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级快递查询表....\r\n");
            DbCommand commandDest;
            // A SqlException, such as the one raised when the column already exists, is ignored so
            // the upgrade goes on. The connection is still closed in finally.
            try
            {
                ConnTarget.Open();
                commandDest = ConnTarget.CreateCommand();
                commandDest.CommandText = "ALTER TABLE PE_DeliverItem ADD ExpressCompany NVARCHAR(512) NULL";
                commandDest.ExecuteNonQuery();
            }
            catch (SqlException)
            { }
            finally
            {
                ConnTarget.Close();
            }
            return base.Upgrade();
        }

        public override string NewTableName
        {
            get { return "PE_Courier"; }
        }

        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            string sqlUpdate = string.Empty;
            // Null names become empty, and single quotes are doubled so the name stays inside the
            // SQL literal; for example A'B is written as A''B.
            string sqlInsert = "INSERT PE_Courier (ShortName) VALUES ('" + (rdrSource.GetString("ExpressCompany") ?? string.Empty).Replace("'", "''") + "');";
            sqlUpdate += sqlInsert;
            if (!string.IsNullOrEmpty(sqlUpdate))
            {
                cmdTarget.CommandText = sqlUpdate;
                cmdTarget.ExecuteNonQuery();
            }
        }

        protected override void OnRecordFinished(EventArgs e)
        {
            DbCommand commandDest = ConnTarget.CreateCommand();
            // Copies all CourierIds into a table variable with an identity Row, then walks Row
            // 1..count setting Status = 1 and OrderId = Row. With three couriers they get OrderId
            // 1, 2 and 3, in the order the SELECT returned them.
            commandDest.CommandText = "DECLARE @count INT DECLARE @icount INT DECLARE @offset1 INT SET @icount = 0 SET @offset1 = 1 DECLARE @tmp TABLE(Row INT IDENTITY(1,1) PRIMARY KEY,id INT) INSERT INTO @tmp(id)  SELECT CourierId FROM  [PE_Courier] SELECT @count = count(*)  From @tmp While(@icount < @count) BEGIN UPDATE [PE_Courier] SET Status = 1 ,OrderId = (@icount + @offset1) WHERE CourierId =(Select Id From @tmp Where Row = @icount + @offset1) SET @icount = @icount + 1 END";
            commandDest.ExecuteNonQuery();
        }
    }
}
