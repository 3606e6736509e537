/*
 * Records client history for the CRM part: history entries go to PE_ClientHistory and per-field
 * changes go to PE_ClientHistoryItem, both through stored procedures. Entries are read back by
 * client with the newest first, and their field changes are read by history ID. InsertModifyItem
 * gives each item the current maximum ItemID plus one, under a static lock. AddClientHistory
 * instead uses the ClientHistoryId already set on the entity, and GetMaxID exposes the current
 * maximum of that column.
 */
using System;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Crm
{
    public class ClientHistory : IClientHitory
    {
        public bool AddClientHistory(ClientHistoryInfo ClientHistroyInfo)
        {
            // All seven history fields reach PR_Crm_ClientHistory_Add through
            // GetClientHistoryParms, including the ID set by the caller.
            return DBHelper.ExecuteProc("PR_Crm_ClientHistory_Add", GetClientHistoryParms(ClientHistroyInfo)) ?
                true : false;
        }

        public int GetMaxID()
        {
            return DBHelper.GetMaxId("PE_ClientHistory", "ClientHistoryID");
        }
        /// <summary>
        /// 根据客户ID获取历史
        /// </summary>
        public DataSet SelectHistoryByClientID(int ClientID)
        {
            // Returns six columns per history entry for one client, sorted by ActionTime with the
            // newest first. ClientID is written into the text as a quoted literal, so the
            // Parameters set is empty.
            return DBHelper.ExecuteDataSet(CommandType.Text, "select [ClientHistoryID], [ActionName], [ActionTime], [UserIP], [UserName], [Remark]" +
                " from pe_Clienthistory where ClientID='" + ClientID.ToString() + "' ORDER BY ActionTime DESC",
              new Parameters());
        }

        /// <summary>
        /// 删除没有对应客户的历史记录
        /// </summary>
        public int DeleteNoClientID()
        {
            // Removes history rows whose ClientID does not appear in pe_Clients and returns the
            // int from ExecuteNonQuerySql.
            return DBHelper.ExecuteNonQuerySql("delete from pe_Clienthistory where ClientID not in(select distinct ClientID from pe_Clients)");
        }

        /// <summary>
        /// Builds the seven inputs for PR_Crm_ClientHistory_Add; ClientID is sent as a string
        /// parameter.
        /// </summary>
        private Parameters GetClientHistoryParms(ClientHistoryInfo ClientHistoryInfo)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@ClientHistoryID", DbType.Int32, ClientHistoryInfo.ClientHistoryId);
            parms.AddInParameter("@ClientID", DbType.String, ClientHistoryInfo.ClientID);
            parms.AddInParameter("@Actionname", DbType.String, ClientHistoryInfo.ActionName);
            parms.AddInParameter("@ActionTime", DbType.DateTime, ClientHistoryInfo.ActionTime);
            parms.AddInParameter("@UserIp", DbType.String, ClientHistoryInfo.UserIP);
            parms.AddInParameter("@Username", DbType.String, ClientHistoryInfo.UserName);
            parms.AddInParameter("@Remark", DbType.String, ClientHistoryInfo.Remark);           
            return parms;
        }

        /// <summary>
        /// Static, so every instance in the process shares it, and two item inserts made here
        /// cannot read the same maximum at once.
        /// </summary>
        private static readonly object itemIdLock = new object();

        public bool InsertModifyItem(ClientHistoryItemInfo historyItem)
        {
            lock (itemIdLock)
            {
                // The new ID is written back onto the caller's object; with a current maximum of
                // 41 the item gets 42.
                historyItem.ItemID = DBHelper.GetMaxId("PE_ClientHistoryItem", "ItemID") + 1;
                return DBHelper.ExecuteProc("PR_Crm_ClientHistoryItem_Add", GetClientHistoryItemParms(historyItem));
            }
        }


        public DataTable getItemList(int historyID)
        {

            // Gives the old and new value of each changed field for one history entry, taken from
            // the first table of the result.
            return DBHelper.ExecuteDataSetSql("SELECT FieldName,OldValue,NewValue FROM PE_ClientHistoryItem WHERE ClientHistoryID=" + historyID.ToString()).Tables[0];

        }

        private Parameters GetClientHistoryItemParms(ClientHistoryItemInfo info)
        {
            Parameters parm = new Parameters();
            parm.AddInParameter("ItemID", DbType.Int32, info.ItemID);
            parm.AddInParameter("@ClientHistoryID", DbType.Int32, info.ClientHistoryId);
            parm.AddInParameter("@FieldName", DbType.String, info.FieldName);
            parm.AddInParameter("@OldValue", DbType.String, info.OldValue);
            parm.AddInParameter("@NewValue", DbType.String, info.NewValue);
            return parm;
        }
    }
}
