/*
 * Rebuilds PE_SpecialInfos from the old PE_InfoS rows that have a SpecialID above 0. Upgrade
 * empties the target table and loads the channel-to-model list from AppDomain data. For each
 * source row, InsertRecord asks GetGeneralId to find the item's channel in the old module table,
 * map the channel to a model, and look up the item's GeneralId in PE_CommonModel. Rows that end up
 * with no GeneralId are skipped.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace SiteFactory.UpgradeDatabase
{
    public class SpecialInfosTable : AbstractTable
    {
        public override string NewTableName
        {
            get { return "PE_SpecialInfos"; }
        }

        protected override string CountCommandText
        {
            get { return "SELECT COUNT(*) FROM PE_InfoS WHERE SpecialID>0"; }
        }

        protected override string SelectCommandText
        {
            get { return "SELECT * FROM PE_InfoS WHERE SpecialID>0 ORDER BY InfoID ASC"; }
        }

        /// <summary>
        /// Must be sorted by ChannelIDComparer, because GetGeneralId binary-searches it.
        /// </summary>
        private List<ChannelModelRelation> m_ChannelModelRelationList;
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级专题信息....\r\n");
            // Clearing first lets the step be rerun without duplicate SpecialInfoID keys.
            ClearTable();
            m_ChannelModelRelationList = (List<ChannelModelRelation>)AppDomain.CurrentDomain.GetData("ChannelModelRelationList_Key");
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
        /// Returns 0 for module types outside 1..5, for type 4 (which has no primary key), for an
        /// item missing from its module table, and for any failed lookup. For example, type 2 with
        /// id 7 queries PE_Soft WHERE SoftID=7.
        /// </summary>
        int GetGeneralId(int infoId, int moduleType)
        {
            string[] newModuleTypes = { "", "1", "2", "3", "4", "5" };
            string[] tableNames = { "", "PE_Article", "PE_Soft", "PE_Photo", "PE_GuestBook", "PE_Product" };
            string[] primaryKeys = { "", "ArticleID", "SoftID", "PhotoID", "", "ProductID" };
            int generalId = 0;
            if (moduleType <= 5 && moduleType > 0 && primaryKeys[moduleType].Length > 0)
            {
                DbCommand cmd_Category = ConnSourceTemp.CreateCommand();
                cmd_Category.CommandText = "SELECT ChannelID FROM " + tableNames[moduleType] + " WHERE " + primaryKeys[moduleType] + "=" + infoId;
                object valObj = cmd_Category.ExecuteScalar();
                if (valObj == null)
                    return 0;
                int channelId = (int)valObj;
                // A negative result means the channel is not in the list; a fresh relation is then
                // used with whatever ModelId its constructor gives.
                int pos = m_ChannelModelRelationList.BinarySearch(
                                        new ChannelModelRelation(channelId),
                                        new ChannelIDComparer());
                ChannelModelRelation channelRelation = null;
                if (pos < 0)
                {
                    channelRelation = new ChannelModelRelation(channelId);
                }
                else
                {
                    channelRelation = m_ChannelModelRelationList[pos];
                }
                DbCommand cmd_Common = ConnTarget.CreateCommand();
                cmd_Common.CommandText = "SELECT GeneralId FROM PE_CommonModel WHERE ItemId=" + infoId + " AND ModelId=" + channelRelation.ModelId;
                // Any error while running or converting the lookup is treated as "no general id"
                // rather than stopping the upgrade.
                try
                {
                    generalId = CLng(cmd_Common.ExecuteScalar());
                }
                catch
                {
                    generalId = 0;
                }
            }
            return generalId;
        }

        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            int itemId = rdrSource.GetInt32("ItemID");
            int itemType = rdrSource.GetInt32("ModuleType");
            int generalId = GetGeneralId(itemId, itemType);
            // Rows without a GeneralId are dropped. SpecialInfoID reuses the old InfoID, so the
            // ids stay unique only because the table was cleared first.
            if (generalId > 0)
            {
                cmdTarget.CommandText = "INSERT INTO PE_SpecialInfos (SpecialInfoID, SpecialID, GeneralId) VALUES (" +
                    rdrSource.GetInt32("InfoID") + "," +
                    rdrSource.GetInt32("SpecialID") + "," +
                    generalId +
                    ")";
                cmdTarget.ExecuteNonQuery();
            }
        }
    }
}
