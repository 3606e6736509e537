/*
 * Adds, renames, deletes and lists mail subscription items in PE_SubscriptionItems, and lists the
 * mail-list addresses linked to chosen items through PE_MailList_SubscriptionItem. Writes go
 * through DBHelper, with values passed as named parameters or id lists passed through
 * DBHelper.ToValidId. Reads use an Enterprise Library Database and a NullableDataReader to turn
 * each row into a model object. The two paged reads call the stored procedure PR_Common_GetList
 * and store its @Total output in instance fields. GetTotalSubscriptionItems and GetTotalOfMailList
 * only report a count after the matching paged read has run on the same instance, and each later
 * read replaces it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.SqlServerDal.Accessories
{
    /// <summary>
    /// Mail数据访问类。
    /// </summary>
    public class MailSubscriptionItem : IMailSubscriptionItem
    {
        #region IMail 成员

       
        /// <summary>
        /// 添加邮件列表订阅项
        /// </summary>
        public bool AddMailSubscriptionItem(string subscriptionName)
        {
            Parameters parm = new Parameters("@Name", DbType.String, subscriptionName);
            return DBHelper.ExecuteSql("INSERT PE_SubscriptionItems([Name])VALUES(@Name)", parm);
        }


        /// <summary>
        /// 删除邮件列表订阅项
        /// </summary>
        public bool DeleteMailSubscriptionItem(string ids)
        {
            // The link rows are deleted first so no link in PE_MailList_SubscriptionItem is left
            // pointing at a removed item; the result of this first delete is ignored and only the
            // second delete's result is returned.
            DBHelper.ExecuteSql("DELETE FROM PE_MailList_SubscriptionItem WHERE SubscriptionItemId IN(" + DBHelper.ToValidId(ids) + ")");
            return DBHelper.ExecuteSql("DELETE FROM PE_SubscriptionItems WHERE ID IN(" + DBHelper.ToValidId(ids) + ")");
        }


        /// <summary>
        /// 修改邮件列表订阅项
        /// </summary>
        public bool UpdateMailSubscriptionItem(int id, string subscriptionName)
        {
            Parameters parm = new Parameters("@Name", DbType.String, subscriptionName);
            parm.AddInParameter("@Id", DbType.Int32, id);
            return DBHelper.ExecuteSql("UPDATE PE_SubscriptionItems SET [Name]=@Name WHERE Id=@Id", parm);
        }


        /// <summary>
        /// 查询邮件列表订阅项是够已经存在
        /// </summary>
        public bool IsExists(string mailSubscriptionItemName)
        {
            // The match is an equality on the whole Name value, so whether case differences count
            // depends on the column's collation in SQL Server.
            return DBHelper.Exists(CommandType.Text, "SELECT * FROM PE_SubscriptionItems WHERE [Name]=@Name",
                new Parameters("@Name", DbType.String, mailSubscriptionItemName));
        }


        /// <summary>
        /// 订阅项集合
        /// </summary>
        public IList<MailSubscriptionItemInfo> GetSubscriptionItems()
        {
            Database db = DatabaseFactory.CreateDatabase();
            string strSql = "SELECT * FROM PE_SubscriptionItems";
            DbCommand dbc = db.GetSqlStringCommand(strSql);
            IList<MailSubscriptionItemInfo> listMailSubscriptionItem = new List<MailSubscriptionItemInfo>();
            using (NullableDataReader dr = new NullableDataReader(db.ExecuteReader(dbc)))
            {
                while (dr.Read())
                {
                    MailSubscriptionItemInfo item = new MailSubscriptionItemInfo();
                    // Id is converted from its string form with DataConverter.CLng rather than
                    // cast from the reader's value.
                    item.Id = DataConverter.CLng(dr["Id"].ToString());
                    item.Name = dr["Name"].ToString();
                    listMailSubscriptionItem.Add(item);
                }
            }
            return listMailSubscriptionItem;
        }

        /// <summary>
        /// 订阅项集合
        /// </summary>
        public IList<MailSubscriptionItemInfo> GetSubscriptionItems(int startRowIndexId, int maxNumberRows)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbc = db.GetStoredProcCommand("PR_Common_GetList");
            // Here the caller supplies the row offset directly, while GetMailList works it out
            // from a page number.
            db.AddInParameter(dbc, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbc, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbc, "@SortColumn", DbType.String, "Id");
            db.AddInParameter(dbc, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbc, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbc, "@Filter", DbType.String, "");
            db.AddInParameter(dbc, "@TableName", DbType.String, "PE_SubscriptionItems");
            // The output parameter is created with an initial value of 0 and filled in by the
            // stored procedure.
            db.AddOutParameter(dbc, "@Total", DbType.Int32, 0);

            IList<MailSubscriptionItemInfo> listMailSubscriptionItem = new List<MailSubscriptionItemInfo>();
            using (NullableDataReader dr = new NullableDataReader(db.ExecuteReader(dbc)))
            {
                while (dr.Read())
                {
                    MailSubscriptionItemInfo item = new MailSubscriptionItemInfo();
                    item.Id = DataConverter.CLng(dr["Id"].ToString());
                    item.Name = dr["Name"].ToString();
                    listMailSubscriptionItem.Add(item);
                }
            }
            // This is read only after the using block has disposed the reader, because ADO.NET
            // fills output parameters once the result set is closed.
            m_TotalSubscriptionItems = (int)db.GetParameterValue(dbc, "@Total");
            return listMailSubscriptionItem;

        }

        /// <summary>
        /// 邮件列表。
        /// </summary>
        /// <param name="SubscriptionItemIds">订阅项系列</param>
        public IList<MailSubscribeInfo> GetMailList(string SubscriptionItemIds, int currentPage, int pageSize)
        {
            // A null or empty id list returns null, not an empty list, and m_TotalMailList keeps
            // whatever value it had before.
            if (string.IsNullOrEmpty(SubscriptionItemIds))
            {
                return null;
            }
            // Converts a one-based page number into a row offset; for example, currentPage 3 with
            // pageSize 20 gives 40, and currentPage 1 gives 0.
            int startRowIndexId = (currentPage - 1) * pageSize;

            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbc = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbc, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbc, "@PageSize", DbType.Int32, pageSize);
            db.AddInParameter(dbc, "@SortColumn", DbType.String, "Id");
            db.AddInParameter(dbc, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbc, "@Sorts", DbType.String, "DESC");
            // The filter is raw SQL text that keeps only PE_MailList rows whose Id appears as
            // MailListId in a link row for any of the given item ids.
            db.AddInParameter(dbc, "@Filter", DbType.String, " Id IN(SELECT MailListId FROM PE_MailList_SubscriptionItem WHERE SubscriptionItemId IN(" + DBHelper.ToValidId(SubscriptionItemIds) + ")) ");
            db.AddInParameter(dbc, "@TableName", DbType.String, " PE_MailList");
            db.AddOutParameter(dbc, "@Total", DbType.Int32, 0);

            IList<MailSubscribeInfo> listMailSubscribeItemInfo = new List<MailSubscribeInfo>();
            using (NullableDataReader dr = new NullableDataReader(db.ExecuteReader(dbc)))
            {
                while (dr.Read())
                {
                    MailSubscribeInfo item = new MailSubscribeInfo();
                    // The mail-list columns ID and Email are mapped to Id and MailList.
                    item.Id = DataConverter.CLng(dr["ID"].ToString());
                    item.MailList = dr["Email"].ToString();
                    listMailSubscribeItemInfo.Add(item);
                }
            }
            // The total is read after the reader is closed, for the same reason as in the paged
            // GetSubscriptionItems.
            m_TotalMailList = (int)db.GetParameterValue(dbc, "@Total");
            return listMailSubscribeItemInfo;

        }


        private int m_TotalMailList;
        /// <summary>
        /// 获得邮件列表中记录总数
        /// </summary>
        public int GetTotalOfMailList()
        {
            return m_TotalMailList;
        }

        private int m_TotalSubscriptionItems;
        /// <summary>
        /// 获得邮件列表订阅项总数
        /// </summary>
        public int GetTotalSubscriptionItems()
        {
            return m_TotalSubscriptionItems;
        }
        #endregion
    }
}
