/*
 * Links delivery records to couriers. It reads each distinct non-empty ExpressCompany name from
 * PE_DeliverItem and runs an update that looks up a PE_Courier row by ShortName. If a courier is
 * found, the update sets CourierId on the PE_DeliverItem rows whose Memo matches the name and
 * empties that Memo. It writes no new rows, and the per-record finish hook does nothing.
 */
using System;
using System.Text;
using System.Data.Common;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 发退货快递查询表。
    /// </summary>
    public class DeliverItemOneTable : AbstractTable
    {
        /// <summary>
        /// 升级表（老表到新表）
        /// </summary>
        /// <returns></returns>
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级发退货快递查询信息....\r\n");
            return base.Upgrade();
        }
        protected override string SelectCommandText
        {
            get
            {
                return @"SELECT DISTINCT(ExpressCompany) FROM PE_DeliverItem WHERE ExpressCompany IS NOT NULL AND ExpressCompany<>''";

            }
        }

        protected override string CountCommandText
        {
            get
            {
                return @"SELECT COUNT(DISTINCT(ExpressCompany)) FROM PE_DeliverItem WHERE ExpressCompany IS NOT NULL AND ExpressCompany<>''";
            }
        }

        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            // Trimming can turn a name made only of spaces into an empty one, which is skipped,
            // even though the query excludes only exact empty strings.
            string name = rdrSource.GetString("ExpressCompany").Trim();
            if (string.IsNullOrEmpty(name))
            {
               return;
            }
            // When no courier has this short name, @id stays NULL and no row is updated.
            cmdTarget.CommandText = @"DECLARE @id int
                        SELECT TOP 1 @id=CourierId FROM PE_Courier WHERE ShortName=@name
                        IF @id IS NOT NULL
                        UPDATE PE_DeliverItem SET CourierId=@id ,Memo='' WHERE CAST(Memo AS Nvarchar)=@name";
            DbParameter nameParameter = cmdTarget.CreateParameter();
            nameParameter.ParameterName = "@name";
            nameParameter.Value = name;
            // Parameters are cleared before @name is added, so a reused command holds only this
            // one parameter.
            cmdTarget.Parameters.Clear();
            cmdTarget.Parameters.Add(nameParameter);
            cmdTarget.ExecuteNonQuery();
        }

        /// <summary>
        /// Overridden with an empty body, so nothing runs here after each record.
        /// </summary>
        protected override void OnRecordFinished(EventArgs e)
        {
        }

        public override string NewTableName
        {
            get { return "PE_DeliverItem"; }
        }
    }
}
