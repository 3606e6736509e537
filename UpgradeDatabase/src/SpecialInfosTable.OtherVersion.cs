/*
 * Rebuilds PE_SpecialInfos from PE_InfoS rows that have a positive SpecialID. Upgrade first
 * empties the target table, then takes a channel-to-model list stored in the AppDomain under a
 * fixed key, then runs the base with the count and select queries here. InsertRecord handles each
 * source row. GetGeneralId uses ModuleType to pick an old content table, reads the item's
 * ChannelID from the source, finds that channel's ModelId in the list, and looks up the GeneralId
 * in PE_CommonModel on the target. Only rows that resolve to a positive GeneralId are inserted.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;

namespace UpgradeDatabase
{
    /// <summary>
    /// 专题内容表迁移
    /// PE_InfoS => PE_SpecialInfos
    /// </summary>
    public class SpecialInfosTable : AbstractTable
    {

        /// <summary>
        /// This list is set in Upgrade before base.Upgrade runs. GetGeneralId binary-searches it
        /// with ChannelIDComparer, so it must be sorted by ChannelID or existing channels can be
        /// missed.
        /// </summary>
        List<ChannelModelRelation> m_ChannelModelRelationList;

        //迁移表名
        public override string NewTableName
        {
            get { return "PE_SpecialInfos"; }
        }

        protected override string CountCommandText
        {
            get { return "SELECT COUNT(*) FROM PE_InfoS WHERE SpecialID>0"; }
        }

        //查询语句
        protected override string SelectCommandText
        {
            get { return "SELECT * FROM PE_InfoS WHERE SpecialID>0 ORDER BY InfoID ASC"; }
        }

        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级专题信息....\r\n");
            // Deleting all target rows first means a rerun starts from an empty table instead of
            // adding to rows left by an earlier run.
            ClearTable();
            // The list must be stored under this key before this runs. If it is missing, the field
            // is null and the BinarySearch in GetGeneralId throws on the first row that reaches
            // it.
            m_ChannelModelRelationList = (List<ChannelModelRelation>)AppDomain.CurrentDomain.GetData("ChannelModelRelationList_Key");
            return base.Upgrade();
        }

        /// <summary>
        /// 清除表数据
        /// </summary>
        protected void ClearTable()
        {
            // This opens and closes the target connection itself, so ConnTarget must not already
            // be open when ClearTable is called.
            ConnTarget.Open();
            DbCommand CmdTarget = ConnTarget.CreateCommand();
            CmdTarget.CommandText = "delete from " + NewTableName;
            CmdTarget.ExecuteNonQuery();
            ConnTarget.Close();
        }

        /// <summary>
        /// 获取通用Id
        /// </summary>
        /// <param name="infoId"></param>
        /// <returns></returns>
        private int GetGeneralId(int infoId, int moduleType)
        {
            // Index is the ModuleType value. Slot 0 is empty, and slot 4 has no ID column, so type
            // 0 or 4 has no usable table or column and is skipped.
            string[] tableName = { "", "PE_Article", "PE_Soft", "PE_Photo", "PE_GuestBook", "PE_Product" };
            string[] idName = { "", "ArticleID", "SoftID", "PhotoID", "", "ProductID" };

            int generalId = 0;
            // Values above 5, below 1, or without an ID column skip the lookup and return 0, so
            // the row is dropped.
            if (moduleType <= 5 && moduleType > 0 && idName[moduleType].Length > 0)//考虑在旧数据中，存在错误数据
            {
                DbCommand CmdSourceTemp = ConnSourceTemp.CreateCommand();
                CmdSourceTemp.CommandText = "SELECT ChannelID FROM " + tableName[moduleType] + " WHERE " + idName[moduleType] + "=" + infoId.ToString();
                // ExecuteScalar gives null when no item has this ID, for example an InfoS row
                // pointing at a removed article, and the row is then dropped.
                object objChannelID = CmdSourceTemp.ExecuteScalar();
                if (objChannelID == null)
                {
                    return 0;
                }

                int tChannelID = (int)objChannelID;
                // BinarySearch returns a negative index when the channel is not in the list.
                int index = m_ChannelModelRelationList.BinarySearch(new ChannelModelRelation(tChannelID), new ChannelIDComparer());
                ChannelModelRelation channelModelRelation = null;
                // An unknown channel gets a new relation built only from its ChannelID. It is not
                // added to the list, so a later row for the same channel builds another one.
                if (index < 0)
                {
                    //新增
                    channelModelRelation = new ChannelModelRelation(tChannelID);
                }
                else
                {
                    channelModelRelation = m_ChannelModelRelationList[index];
                }

                DbCommand CmdTarget = ConnTarget.CreateCommand();
                // Matching on both ItemId and ModelId selects this item's common-model row within
                // the model that the channel maps to.
                CmdTarget.CommandText = "SELECT GeneralId FROM PE_CommonModel WHERE ItemId=" + infoId.ToString() + " AND ModelId=" + channelModelRelation.ModelId;

                // Any exception from the query or from CLng is swallowed and gives 0, so the row
                // is skipped instead of the exception propagating.
                try
                {
                    generalId = CLng(CmdTarget.ExecuteScalar());
                }
                catch
                {
                    generalId = 0;
                }
            }

            return generalId;
        }

        /// <summary>
        /// 将当前行插入到迁移表
        /// </summary>
        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            // ItemID is the old content item's ID used for the lookup, and InfoID becomes
            // SpecialInfoID. For example, InfoID 7, SpecialID 3, ItemID 120 and ModuleType 1 look
            // up ArticleID 120; if its GeneralId is 55, the values (7, 3, 55) are inserted.
            int infoId = rdrSource.GetInt32("ItemID");
            int moduleType = rdrSource.GetInt32("ModuleType");
            int generalId = GetGeneralId(infoId, moduleType);

            // Zero means the module type, the source item or the common-model row could not be
            // resolved, and nothing is written for that row.
            if (generalId > 0)
            {
                //进行类型转换
                cmdTarget.CommandText = "INSERT INTO PE_SpecialInfos (SpecialInfoID, SpecialID, GeneralId) VALUES ("
                    + rdrSource.GetInt32("InfoID") + ","
                    + rdrSource.GetInt32("SpecialID") + ","
                    + generalId + ")";
                cmdTarget.ExecuteNonQuery();
            }
        }
    }
}
