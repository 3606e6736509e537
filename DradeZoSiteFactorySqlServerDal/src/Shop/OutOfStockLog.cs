/*
 * Keeps out-of-stock registrations that customers leave for a product, with contact details and
 * flags for whether an email or a mobile notice was sent. GetList pages through the table via
 * PR_Common_GetList and stores the procedure's total row count in an instance field.
 * GetTotalOfOutOfStockLog returns that field, so it is meaningful only after GetList on the same
 * instance. The other methods run single statements through DBHelper. Both read paths map rows
 * with GetOutOfStockFromrdataReader.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SqlClient;
using System.Data.Common;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components.Cache;
using System.Data;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.Framework.Database;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    public class OutOfStockLog : IOutOfStockLog
    {
        private int m_TotalOfOutOfStock = 0;
        /// <summary>
        /// 取得缺货登记列表
        /// </summary>
        public IList<OutOfStockLogInfo> GetList(int startRowIndexId, int maxNumberRows, int type)
        {
            // Uses the Enterprise Library Database directly so the @Total output parameter can be
            // read back from the same command after the reader is done.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            // The filter comes from GetFilterString: type 1 keeps rows with EmailStatus 1, type 2
            // keeps rows with MobileStatus 1, and any other type keeps every row.
            database.AddInParameter(dbCommand, "@Filter",DbType.String, GetFilterString(type));
            // Sorting on ID DESC puts the newest registrations on the first page, assuming ID
            // grows with each insert.
            database.AddInParameter(dbCommand, "@TableName", DbType.String, " PE_OutOfStockLog");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            IList<OutOfStockLogInfo> keywordlog = new List<OutOfStockLogInfo>();
            using (NullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (dataReader.Read())
                {
                    keywordlog.Add(GetOutOfStockFromrdataReader(dataReader));
                }
            }
            // Read after the using block has disposed the reader, because ADO.NET fills output
            // parameters only once the reader is closed.
            m_TotalOfOutOfStock = (int)database.GetParameterValue(dbCommand, "@Total");
            return keywordlog;
        }

        private static string GetFilterString(int searchType)
        {
            string filterString = "";
            switch (searchType)
            {
                case 1:
                    //筛选出已经发送邮件的登记
                    filterString = "EmailStatus =1";
                    break;
                case 2:
                    filterString = "MobileStatus =1";
                    break;
                // Covers 0 and every unknown type; "1 = 1" is true for each row, so nothing is
                // filtered out.
                default:
                    //全部缺货登记
                    filterString = "1 = 1";
                    break;
            }
            return filterString;
        }

        /// <summary>
        /// 根据DataReader对象填充缺货登记对象
        /// </summary>
        /// <param name="dataReader">NullableDataReader</param>
        /// <returns>缺货登记对象</returns>
        private OutOfStockLogInfo GetOutOfStockFromrdataReader(NullableDataReader dataReader)
        {
            OutOfStockLogInfo outOfStockInfo = new OutOfStockLogInfo();
            outOfStockInfo.ID = dataReader.GetInt32("ID");
            outOfStockInfo.Email = dataReader.GetString("Email");
            outOfStockInfo.UserId = dataReader.GetInt32("UserId");
            outOfStockInfo.Mobile = dataReader.GetString("Mobile");
            outOfStockInfo.ProductId = dataReader.GetInt32("ProductId");
            // OrderNum is read and written as an Int32 in this table, unlike the string order
            // numbers used by OrderHistory.
            outOfStockInfo.OrderNum = dataReader.GetInt32("OrderNum");
            outOfStockInfo.InputTime = dataReader.GetDateTime("InputTime");
            outOfStockInfo.IP = dataReader.GetString("IP");
            outOfStockInfo.EmailStatus = dataReader.GetInt32("EmailStatus");
            outOfStockInfo.MobileStatus = dataReader.GetInt32("MobileStatus");
            outOfStockInfo.Property = dataReader.GetString("Property");
            return outOfStockInfo;
        }

        /// <summary>
        /// 添加缺货登记
        /// </summary>
        /// <param name="outOfStock">客户缺货登记对象</param>
        public bool AddOutOfStock(OutOfStockLogInfo outOfStock)
        {
            // ID is left out of the insert, so the table supplies it, and
            // GetOutOfStockFromrdataReader reads it back.
            const string sql = "INSERT PE_OutOfStockLog(Email,UserId,Mobile,ProductId,OrderNum,InputTime,IP,EmailStatus,MobileStatus,Property)"
            + "VALUES(@Email,@UserId,@Mobile,@ProductId,@OrderNum,@InputTime,@IP,@EmailStatus,@MobileStatus,@Property)";
            Parameters ps = new Parameters();
            ps.AddInParameter("@Email", DbType.String, outOfStock.Email);
            ps.AddInParameter("@UserId", DbType.Int32, outOfStock.UserId);
            ps.AddInParameter("@Mobile", DbType.String, outOfStock.Mobile);
            ps.AddInParameter("@ProductId", DbType.Int32, outOfStock.ProductId);
            ps.AddInParameter("@OrderNum", DbType.Int32, outOfStock.OrderNum);
            ps.AddInParameter("@InputTime", DbType.DateTime, outOfStock.InputTime);
            ps.AddInParameter("@IP", DbType.String, outOfStock.IP);
            ps.AddInParameter("@EmailStatus", DbType.Int32, outOfStock.EmailStatus);
            ps.AddInParameter("@MobileStatus", DbType.Int32, outOfStock.MobileStatus);
            ps.AddInParameter("@Property", DbType.String, outOfStock.Property);
            return DBHelper.ExecuteSql(sql, ps);
        }

        /// <summary>
        /// 根据ID删除缺货登记
        /// </summary>
        public bool DeleteOutOfStock(string lstId)
        {
            // lstId is a comma-separated list of IDs, passed through DBHelper.ToValidId and then
            // placed inside IN(...); for example "3,5" targets rows 3 and 5.
            return DBHelper.ExecuteSql("DELETE FROM PE_OutOfStockLog WHERE ID IN(" + DBHelper.ToValidId(lstId) + ")");
        }

        /// <summary>
        /// 修改邮件发送状态
        /// </summary>
        public bool UpdateOutOfStockEmailStatus(int ID, int EmailStatus)
        {
            Parameters ps = new Parameters();
            ps.AddInParameter("@ID", DbType.Int32, ID);
            ps.AddInParameter("@EmailStatus", DbType.Int32, EmailStatus);
            // Only the email flag changes; the mobile flag is left untouched, and the next method
            // mirrors this for the mobile flag alone.
            return DBHelper.ExecuteSql("UPDATE PE_OutOfStockLog SET EmailStatus=@EmailStatus WHERE ID = @ID",ps);
        }

        /// <summary>
        /// 修改短信发送状态
        /// </summary>
        public bool UpdateOutOfStockMobileStatus(int ID, int MobileStatus)
        {
            Parameters ps = new Parameters();
            ps.AddInParameter("@ID", DbType.Int32, ID);
            ps.AddInParameter("@MobileStatus", DbType.Int32, MobileStatus);
            return DBHelper.ExecuteSql("UPDATE PE_OutOfStockLog SET MobileStatus=@MobileStatus WHERE ID = @ID", ps);
        }

        /// <summary>
        /// 根据商品ID取得缺货登记表
        /// </summary>
        public IList<OutOfStockLogInfo> GetOutOfStockLogByProductId(int productId)
        {
            IList<OutOfStockLogInfo> keywordlog = new List<OutOfStockLogInfo>();           
            // Returns every registration for the product regardless of its status flags; the list
            // is empty when there are none.
            using (NullableDataReader dataReader = DBHelper.ExecuteReaderSql("SELECT * FROM PE_OutOfStockLog WHERE ProductId=@ProductId",new Parameters("@ProductId", DbType.Int32, productId)))
            {
                while (dataReader.Read())
                {
                    keywordlog.Add(GetOutOfStockFromrdataReader(dataReader));
                }
            }
            return keywordlog;
        }
        /// <summary>
        /// 是否已登记过缺货信息
        /// </summary>
        public bool OutOfStockIsExist(int productId,string email)
        {
            Parameters ps = new Parameters();
            ps.AddInParameter("@ProductId", DbType.Int32, productId);
            ps.AddInParameter("@Email", DbType.String, email);
            // True when at least one registration exists for the same product and the same email
            // text, which lets callers avoid adding duplicates.
            return DBHelper.ExistsSql("SELECT * FROM PE_OutOfStockLog WHERE ProductId=@ProductId AND Email=@Email", ps);
        }


        /// <summary>
        /// Returns the total from the most recent GetList on this instance, or 0 if GetList has not
        /// been called.
        /// </summary>
        public int GetTotalOfOutOfStockLog()
        {
            return m_TotalOfOutOfStock;
        }
    }
}
