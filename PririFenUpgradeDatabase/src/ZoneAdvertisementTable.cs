/*
 * Rebuilds the ad-to-zone link table PE_Zone_Advertisement from PE_Advertisement. Upgrade first
 * logs progress and deletes every row in the target table, then runs the base upgrade.
 * InsertRecord turns each ad's comma-separated ZoneID list into one link row per zone.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;

namespace PririFen.UpgradeDatabase
{
	/// <summary>
	/// 广告版位表
	/// </summary>
	public class ZoneAdvertisementTable : AbstractTable
	{
		/// <summary>
		/// 升级
		/// </summary>
		public override bool Upgrade()
		{
			// The table is cleared before the base upgrade, so links already in the table are not
			// kept alongside the newly inserted ones.
			ClearTable();
			return base.Upgrade();
		}
		/// <summary>
		/// 清空原有表
		/// </summary>
		protected void ClearTable()
		{
			base.LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级广告版位....\r\n");
			this.ConnTarget.Open();
			System.Data.Common.DbCommand cmdTarget = this.ConnTarget.CreateCommand();
			cmdTarget.CommandText = "delete from " + this.NewTableName;
			cmdTarget.ExecuteNonQuery();
			this.ConnTarget.Close();
		}
		/// <summary>
		/// 插入记录
		/// </summary>
		/// <param name="cmdTarget">目标连接</param>
		/// <param name="rdrSource">源连接</param>
		protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
		{
			string zoneIdArr = rdrSource.GetString("ZoneID");
			int advId = rdrSource.GetInt32("ADID");
			// ZoneID "3,7," with ADID 12 inserts (3, 12) and (7, 12), and empty entries are
			// skipped.
			foreach (string zoneId in zoneIdArr.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries))
			{
				// The zone ID is bound as @ZoneID and removed after each insert, so the shared
				// command holds exactly one such parameter each time it runs.
				DbParameter zoneIdParameter = cmdTarget.CreateParameter();
				zoneIdParameter.ParameterName = "@ZoneID";
				zoneIdParameter.Value = zoneId;
				cmdTarget.Parameters.Add(zoneIdParameter);
				cmdTarget.CommandText = "INSERT INTO PE_Zone_Advertisement (ZoneID,ADID) VALUES ("
						+ "@ZoneID"
						+ "," + advId + ")";
				cmdTarget.ExecuteNonQuery();
				cmdTarget.Parameters.Remove(zoneIdParameter);
			}
		}
		/// <summary>
		/// 更新表名
		/// </summary>
		public override string NewTableName
		{ get { return "PE_Zone_Advertisement"; } }
		/// <summary>
		/// 得到总行数的SQL
		/// </summary>
		protected override string CountCommandText
		{
			get
			{
				return "SELECT COUNT(*) FROM PE_Advertisement";
			}
		}
		/// <summary>
		/// 得到SQL
		/// </summary>
		protected override string SelectCommandText
		{
			get
			{
				return "SELECT * FROM PE_Advertisement order by ADID asc";
			}
		}
	}
}
