/*
 * Expands each source PE_Advertisement row into link rows in PE_Zone_Advertisement, one for each
 * zone listed in the row's comma-separated ZoneID text. Upgrade logs a start line and empties the
 * target table before calling the base Upgrade. InsertRecord then splits, parses and inserts once
 * per zone. The count and select texts address PE_Advertisement, so they count advertisements, not
 * the link rows produced.
 */
using System;
using System.Text;
using System.Data.Common;

namespace SiteFactory.UpgradeDatabase
{
    public class ZoneAdvertisementTable : AbstractTable
    {
        public override bool Upgrade()
        {
            ClearTable();

            return base.Upgrade();
        }

        protected void ClearTable()
        {
            LogMessage.Append((DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级广告版位....\r\n"));

            ConnTarget.Open();
            DbCommand cmdTarget1 = ConnTarget.CreateCommand();
            cmdTarget1.CommandText = "delete from " + NewTableName;
            cmdTarget1.ExecuteNonQuery();
            ConnTarget.Close();
        }

        #region InsertRecord 插入记录

        /// <summary>
        /// 插入记录
        /// </summary>
        /// <param name="cmdTarget"></param>
        /// <param name="rdrSource"></param>
        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            string zoneIds = rdrSource.GetString("ZoneID");

            int adId = rdrSource.GetInt32("ADID");

            // Example: ZoneID "1, 3,,x" splits into "1", " 3" and "x", with the empty piece
            // dropped by the split. " 3" is trimmed to 3, and "x" fails TryParse and is skipped,
            // so two rows are inserted for this ADID.
            string[] zones = zoneIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string temp in zones)
            {
                int zoneId;
                if (!int.TryParse(temp.Trim(), out zoneId))
                {
                    continue;
                }

                cmdTarget.CommandText = @"INSERT INTO PE_Zone_Advertisement (ZoneID,ADID) VALUES (" + zoneId + "," + adId + ")";

                cmdTarget.ExecuteNonQuery();
            }
        }

        #endregion

        #region AbstractTable 成员


        public override string NewTableName
        {
            get { return "PE_Zone_Advertisement"; }
        }

        protected override string CountCommandText
        {
            get { return "SELECT COUNT(*) FROM PE_Advertisement"; }
        }

        protected override string SelectCommandText
        {
            get { return "SELECT * FROM PE_Advertisement order by ADID asc"; }
        }
        #endregion
    }
}
