/*
 * Copies announcements from the source PE_Announce table into the target, writing each one as a
 * shared PE_CommonModel row plus a PE_U_Announce detail row. Upgrade first reads the highest
 * GeneralId in the target and the highest ClassID in the source, then hands over to the base
 * upgrade, whose per-row hook is InsertRecord and whose source query reads rows in ID order.
 * InsertRecord numbers GeneralIds upward from that maximum and turns each ChannelID into a node id
 * by adding the class maximum.
 */
using System;
using DradeZo.Framework.Common;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data;


namespace SiteFactory.UpgradeDatabase
{
    public class AnnounceTable : AbstractTable
    {
        /// <summary>
        /// Highest GeneralId already in the target. InsertRecord increments it before each insert,
        /// so with a maximum of 500 the first announcement gets 501. It falls back to 0 if the
        /// query throws.
        /// </summary>
        int m_MaxGeneralId;
        /// <summary>
        /// Highest ClassID in the source, added to ChannelID to form the node id. It stays -1 until
        /// GetClassMaxId runs.
        /// </summary>
        int m_ClassMaxId = -1;

        public AnnounceTable()
        {
            PageingTableName = "PE_Announce";
            Filter = "";
            SortColumn = "ID";
            Sorts = "ASC";
            StrColumn = "*";
        }

        #region 重写方法
        public override bool IsPageingSelect
        {
            get { return true; }
        }

        public override string NewTableName
        {
            get { return "PE_Announce"; }
        }

        protected override string CountCommandText
        {
            get
            {
                return "SELECT COUNT(*) FROM PE_Announce";
            }
        }

        protected override string SelectCommandText
        {
            get
            {
                return "SELECT * FROM PE_Announce ORDER BY ID ASC";
            }
        }

        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级公告内容....\r\n");
            DbCommand commandTarget = ConnTarget.CreateCommand();
            commandTarget.CommandText = "SELECT max(GeneralId) FROM PE_CommonModel";
            try
            {
                ConnTarget.Open();
                m_MaxGeneralId = CLng(commandTarget.ExecuteScalar());

            }
            catch
            {
                m_MaxGeneralId = 0;

            }
            finally
            {
                ConnTarget.Close();
            }
            // Both maxima must be set before base.Upgrade starts inserting rows, because
            // InsertRecord reads them.
            GetClassMaxId();
            return base.Upgrade();
        }

        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            int modelId = 0;
            cmdTarget.CommandText = "SELECT ModelID FROM PE_Model WHERE TableName = 'PE_U_Announce'";
            // ModelID of the PE_U_Announce model, fetched through the target command for every
            // row.
            modelId = (int)cmdTarget.ExecuteScalar();


            m_MaxGeneralId++;
            // Example: a source maximum ClassID of 120 and ChannelID 3 give node 123.
            // GuestBookNode uses the same channel-plus-class offset for channel nodes.
            int nodeId = m_ClassMaxId + rdrSource.GetInt32("ChannelID");
            // ItemId keeps the old announcement ID, while GeneralId becomes the key of this common
            // row.
            cmdTarget.CommandText = "INSERT INTO PE_CommonModel (GeneralId, NodeId, ModelId, ItemId, TableName, Title, Inputer, Hits, DayHits, WeekHits, MonthHits, LinkType, UpdateTime, CreateTime, TemplateFile, Status, EliteLevel, Priority, CommentAudited, CommentUnAudited) VALUES (" + m_MaxGeneralId + "," + nodeId + "," + modelId + "," + rdrSource.GetInt32("ID") + ",'PE_U_Announce'," + rdrSource.GetInsertString("Title") + ",'',0,0,0,0,0,'','','',99,0,0,0,0)";
            cmdTarget.ExecuteNonQuery();

            // Reuses the GeneralId just written, so the detail row and the common row share one
            // key.
            cmdTarget.CommandText = "INSERT INTO PE_U_Announce (ID, [Content], Author, IsSelected, ShowType, OutTime, DateAndTime) VALUES (" + m_MaxGeneralId + "," + rdrSource.GetUnHtmlDecodeInsertString("Content") + "," + rdrSource.GetInsertString("Author") + "," + rdrSource.GetInsertBoolean("IsSelected") + "," + rdrSource.GetInt32("ShowType") + "," + rdrSource.GetInt32("OutTime") + "," + rdrSource.GetInsertDateTime("DateAndTime") + ")";
            cmdTarget.ExecuteNonQuery();
        }
        #endregion

        /// <summary>
        /// Reads the source class maximum on its own open/close cycle of ConnSource. Any failure
        /// leaves it at 0.
        /// </summary>
        private void GetClassMaxId()
        {
            DbCommand commandSource = ConnSource.CreateCommand();
            commandSource.CommandText = "SELECT max(ClassID) FROM PE_Class";
            try
            {
                ConnSource.Open();
                m_ClassMaxId = CLng(commandSource.ExecuteScalar());
            }
            catch
            {
                m_ClassMaxId = 0;
            }
            finally
            {
                ConnSource.Close();
            }
        }
    }
}
