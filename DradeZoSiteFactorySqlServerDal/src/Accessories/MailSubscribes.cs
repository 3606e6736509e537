/*
 * Stores email subscriptions and their subscribed item ids in two SQL Server tables: PE_MailList
 * holds one row per email, and PE_MailList_SubscriptionItem links a list row to item ids. Adds,
 * removes and unsubscribes go through DBHelper, mostly as single statements. Deletes that touch
 * both tables remove the link rows before the email rows. Listing uses Enterprise Library
 * directly, and the paged listing also stores the row total in an instance field that a later
 * count call reads back.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.Framework.Common;


namespace DradeZo.SiteFactory.SqlServerDal.Accessories
{
    public class MailSubscribes : IMailSubscribes
    {
        /// <summary>
        /// Row total from the most recent GetListMailSubscribe call, or 0 if that method has not
        /// run on this instance.
        /// </summary>
        private int m_TotalMailList;

        /// <summary>
        /// 添加邮件订阅
        /// </summary>
        public bool AddMailSubscribes(MailSubscribeInfo mailSubscribe, string itemIds)
        {
            // An empty email or blank id list adds nothing and reports failure.
            if (string.IsNullOrEmpty(mailSubscribe.MailList) || string.IsNullOrEmpty(itemIds.Trim()))
            {
                return false;
            }
            
            // Each comma-separated piece becomes one link row, so "3,5" leads to two inserts.
            string[] sItemIds=itemIds.Split(',');

            int mailId = 0;
            // IsExists returns -1 when the email has no row, so a new email goes to the insert
            // branch.
            mailId = IsExists(mailSubscribe);
            if (mailId <= 0)
            {
                // The insert and SELECT @@IDENTITY run in one batch, so the scalar result is the
                // id of the new row.
                object obj = DBHelper.ExecuteScalarSql("INSERT PE_MailList(Email)VALUES(@Email) SELECT @@IDENTITY", new Parameters("@Email", DbType.String, mailSubscribe.MailList));
                 if (obj!=null)
                  {
                      mailId=Convert.ToInt32(obj);
                  }
                 if (mailId <= 0)
                 {
                    return false;
                 }
            }
            else
            {                
                // For a known email the old links are cleared first, so the given ids replace the
                // earlier subscription rather than add to it.
                DBHelper.ExecuteSql("DELETE PE_MailList_SubscriptionItem WHERE MailListId=@mailId", new Parameters("@mailId", DbType.Int32, mailId)); 
            }
               
            
                Parameters prms = new Parameters("@mailId", DbType.Int32, mailId);
                // A single parameter set is reused for every insert; -1 is only a placeholder that
                // the loop overwrites.
                prms.AddInParameter("itemId", DbType.Int32, -1);
                int resultCount = 0;
                
                foreach (string sitemId in sItemIds)
                {
                    // Entries[1] is the item id parameter, added second; it receives the raw
                    // string piece.
                    prms.Entries[1].Value = sitemId;
                    if (
                         DBHelper.ExecuteSql("INSERT PE_MailList_SubscriptionItem(MailListId,SubscriptionItemId) VALUES (@mailId,@itemId)", prms)
                       )
                    {
                        resultCount++;
                    }
                }
                // Success needs every insert to succeed, so "3,5" must give a resultCount of 2.
                return (resultCount == sItemIds.Length);
        }

        /// <summary>
        /// 退订订阅
        /// </summary>       
        public bool DeleteMailSubcribe(string email)
        {                            
            return DBHelper.ExecuteSql("DELETE FROM PE_MailList WHERE Email=@Email", new Parameters("@Email", DbType.String, email));
        }


        /// <summary>
        ///删除订阅
        /// </summary>
        public bool DeleteMailSubcribes(string emailIds)
        {
            // Link rows go first, then the email rows with the same ids; the result reflects only
            // the second delete.
            DBHelper.ExecuteSql("DELETE FROM PE_MailList_SubscriptionItem WHERE MailListId IN("+DBHelper.ToValidId(emailIds)+")");            
            return    DBHelper.ExecuteSql("DELETE FROM PE_MailList WHERE ID IN(" + DBHelper.ToValidId(emailIds) + ")");
            
        }

        public bool UnSubscribe(string itemIds)
        {
            // Removes these item ids from every email that subscribed to them.
            return DBHelper.ExecuteSql("DELETE FROM PE_MailList_SubscriptionItem WHERE SubscriptionItemId IN(" + DBHelper.ToValidId(itemIds) + ")");
        }

        public bool UnSubscribe(string itemIds, string email)
        {
            // The subquery resolves the email to one list id, and only that email's links to the
            // given items are deleted.
            return DBHelper.ExecuteSql("DELETE FROM PE_MailList_SubscriptionItem WHERE MailListId=(SELECT TOP 1 ID FROM PE_MailList WHERE Email=@email) AND SubscriptionItemId IN(" + DBHelper.ToValidId(itemIds) + ")", new Parameters("@email", DbType.String, email));
        }

        public bool UnSubscribeAllByEmail(string email)
        {
            // Link rows are cleared before the email row; only the email delete decides the
            // result.
            DBHelper.ExecuteSql("DELETE FROM PE_MailList_SubscriptionItem WHERE MailListId=(SELECT TOP 1 ID FROM PE_MailList WHERE Email=@email)", new Parameters("@email", DbType.String, email));
            return DBHelper.ExecuteSql("DELETE FROM PE_MailList WHERE Email=@email", new Parameters("@email", DbType.String, email));
        }


        /// <summary>
        /// 是否已经存在该记录
        /// </summary>
        public int IsExists(MailSubscribeInfo mailSubscribe)
        {
            
            object obj = DBHelper.ExecuteScalarSql("SELECT ID FROM PE_MailList WHERE Email=@Email", new Parameters("@Email", DbType.String, mailSubscribe.MailList));
            // A missing row maps to -1, which AddMailSubscribes treats as "not yet stored".
            if (obj == null) return -1; 
            else  return Convert.ToInt32(obj);
            
        }

        /// <summary>
        /// 得到获取邮件订阅人列表(分页)
        /// </summary>
        public IList<MailSubscribeInfo> GetListMailSubscribe(int startRowIndexId, int maxNumberRows)
        {
            Database Db = DatabaseFactory.CreateDatabase();
            // The shared paging procedure receives the table, columns, sort and filter as
            // parameters; here it is all columns of PE_MailList, newest ID first, with no filter.
            DbCommand dbCommand = Db.GetStoredProcCommand("PR_Common_GetList");
            Db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            Db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            Db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ID");
            Db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            Db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            Db.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            Db.AddInParameter(dbCommand, "@TableName", DbType.String, " PE_MailList");
            Db.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);

            IList<MailSubscribeInfo> mailLists = new List<MailSubscribeInfo>();
            using (NullableDataReader rdr = new NullableDataReader(Db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    MailSubscribeInfo m = new MailSubscribeInfo();
                    m.Id = DataConverter.CLng(rdr["ID"].ToString());
                    m.MailList = rdr["Email"].ToString();                  
                    mailLists.Add(m);
                }
            }
            // The @Total output value is read after the reader is disposed, because ADO.NET fills
            // output parameters once the reader is closed.
            this.m_TotalMailList = (int)Db.GetParameterValue(dbCommand, "@Total");

            return mailLists;
        }


        public IList<MailSubscribeInfo> GetMailList()
        {
            Database Db = DatabaseFactory.CreateDatabase();
            // Returns every row without paging and leaves the stored total unchanged.
            DbCommand dbCommand = Db.GetSqlStringCommand("SELECT * FROM PE_MailList");

            IList<MailSubscribeInfo> mailLists = new List<MailSubscribeInfo>();
            using (NullableDataReader rdr = new NullableDataReader(Db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    MailSubscribeInfo m = new MailSubscribeInfo();
                    m.Id = DataConverter.CLng(rdr["ID"].ToString());
                    m.MailList = rdr["Email"].ToString();
                    mailLists.Add(m);
                }
            }
            return mailLists;
        }


        /// <summary>
        /// 订阅总数
        /// </summary>
        public int GetTotalOfMailSubcribe()
        {
            // Valid only after GetListMailSubscribe has run, since nothing else sets this value.
            return this.m_TotalMailList;
        }

    }
}
