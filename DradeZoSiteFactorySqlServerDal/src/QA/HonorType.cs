/*
 * Manages categories of user honor levels in PE_QA_HonorType, each with an id, a name, a display
 * order and an enabled flag. Add numbers a new category from the current maximum HonorTypeID and
 * OrderID and inserts it through a stored procedure. Deletes and enable switches use inline SQL
 * that targets either one id or a list of ids. Reads return single entities, a full list, a paged
 * list whose total is kept in an instance field for GetTotalOfHonorType, or a two-column DataTable
 * of enabled categories.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.QA;
using DradeZo.SiteFactory.Model.QA;

namespace DradeZo.SiteFactory.SqlServerDal.QA
{
    /// <summary>
    /// <para>创建时间：2010-1-15</para>
    /// <para>功能描述：问政--用户等级类别</para>
    /// </summary>
    public class HonorType : IHonorType
    {
        private int m_TotalOfHonorType;
        /// <summary>
        /// 得到用户等级类别最大Id
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_QA_HonorType", "HonorTypeID");
        }
        /// <summary>
        /// 得到用户等级类别最大排序
        /// </summary>
        /// <returns></returns>
        public int GetMaxOrderId()
        {
            // DBHelper.GetMaxId is reused on the OrderID column, so this yields the highest
            // display order rather than an id.
            return DBHelper.GetMaxId("PE_QA_HonorType", "OrderID");
        }
        /// <summary>
        /// 添加用户等级类别
        /// </summary>
        /// <param name="honorTypeInfo"></param>
        /// <returns></returns>
        public bool Add(HonorTypeInfo honorTypeInfo)
        {
            // Both values are overwritten whatever the caller set. With a maximum id of 4 and a
            // maximum order of 6, the new category gets id 5 and order 7, which places it last.
            honorTypeInfo.HonorTypeID = GetMaxId() + 1;
            honorTypeInfo.OrderID = GetMaxOrderId() + 1;
            return DBHelper.ExecuteProc("PR_QA_HonorType_Add", GetParameters(honorTypeInfo));
        }
        /// <summary>
        /// 更新用户等级类别
        /// </summary>
        /// <param name="honorTypeInfo"></param>
        /// <returns></returns>
        public bool Update(HonorTypeInfo honorTypeInfo)
        {
            Parameters parms = GetParameters(honorTypeInfo);
            parms.AddInParameter("@HonorTypeID", DbType.Int32, honorTypeInfo.HonorTypeID);
            return DBHelper.ExecuteProc("PR_QA_HonorType_Update", GetParameters(honorTypeInfo));
        }
        /// <summary>
        /// 删除用户等级类别
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Delete(string id)
        {
            // id may hold several ids, which go through DBHelper.ToValidId into an IN clause.
            // Levels in PE_QA_Honor that reference these categories are not touched by this
            // statement.
            return DBHelper.ExecuteSql("Delete From PE_QA_HonorType WHERE HonorTypeID IN (" + DBHelper.ToValidId(id) + ")");
        }
        /// <summary>
        /// 修改用户等级类别状态
        /// </summary>
        /// <param name="honorTypeId"></param>
        /// <param name="IsEnable"></param>
        /// <returns></returns>
        public bool Enable(int honorTypeId, bool IsEnable)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@HonorTypeID", DbType.Int32, honorTypeId);
            parms.AddInParameter("@IsEnable", DbType.Boolean, IsEnable);
            // This single-id variant passes both values as parameters.
            string sql = "UPDATE PE_QA_HonorType SET Enable=@IsEnable WHERE  HonorTypeID=@HonorTypeID";
            return DBHelper.ExecuteSql(sql, parms);
        }
        /// <summary>
        /// 修改用户等级类别状态
        /// </summary>
        /// <param name="arrayId"></param>
        /// <param name="IsEnable"></param>
        /// <returns></returns>
        public bool Enable(string arrayId, bool IsEnable)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@IsEnable", DbType.Boolean, IsEnable);
            // Only @IsEnable is a parameter. The ids in arrayId pass through DBHelper.ToValidId
            // into the IN clause, so many categories switch in one statement.
            string sql = "UPDATE PE_QA_HonorType SET Enable=@IsEnable WHERE  HonorTypeID IN(" + DBHelper.ToValidId(arrayId) + ")";
            return DBHelper.ExecuteSql(sql, parms);
        }
        /// <summary>
        /// 根据Id得到用户等级类别
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public HonorTypeInfo GetHonorTypeById(int id)
        {
            HonorTypeInfo honorTypeInfo = new HonorTypeInfo();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_QA_HonorType WHERE HonorTypeID=@HonorTypeID", new Parameters("@HonorTypeID", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    honorTypeInfo = HonorTypeFromrdr(rdr);
                }
                else
                {
                    // When no row matches, the entity built with the true constructor argument is
                    // returned, so this method never returns null.
                    honorTypeInfo = new HonorTypeInfo(true);
                }
            }
            return honorTypeInfo;
        }
        /// <summary>
        /// 分页获取用户等级类别
        /// </summary>
        /// <param name="startRowIndexId"></param>
        /// <param name="maxNumberRows"></param>
        /// <returns></returns>
        public IList<HonorTypeInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            Database database = DatabaseFactory.CreateDatabase();
            IList<HonorTypeInfo> honorTypeList = new List<HonorTypeInfo>();

            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            // With no filter and OrderID ascending, every category is paged in display order.
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "OrderID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "ASC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_HonorType");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    honorTypeList.Add(HonorTypeFromrdr(rdr));
                }
            }
            // As in Honor.GetList, the total is read only after the using block has closed the
            // reader, because ADO.NET fills output parameters at that point.
            m_TotalOfHonorType = (int)database.GetParameterValue(dbCommand, "@Total");
            return honorTypeList;
        }
        /// <summary>
        /// 得到可用用户等级类别
        /// </summary>
        /// <returns></returns>
        public DataTable GetTypeName()
        {
            // The table is built by hand with only HonorTypeID and TypeName, and any other columns
            // returned by SELECT * are dropped.
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("HonorTypeID", typeof(int)));
            dt.Columns.Add(new DataColumn("TypeName", typeof(string)));
            // Only enabled categories (Enable=1) are included. DESC applies only to HonorTypeID,
            // so categories with equal OrderID list the higher id first.
            string sql = "SELECT * FROM PE_QA_HonorType WHERE Enable=1 ORDER BY OrderID,HonorTypeID DESC";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql))
            {
                while (rdr.Read())
                {
                    DataRow dr = dt.NewRow();
                    dr["HonorTypeID"] = rdr.GetInt32("HonorTypeID");
                    dr["TypeName"] = rdr.GetString("TypeName");
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }
        /// <summary>
        /// 得到全部用户等级类别
        /// </summary>
        /// <returns></returns>
        public IList<HonorTypeInfo> GetList()
        {
            // Uses the same ordering as GetTypeName, but disabled categories are also included.
            string sql = "SELECT * FROM PE_QA_HonorType ORDER BY OrderID,HonorTypeID DESC";
            IList<HonorTypeInfo> honorTypeList = new List<HonorTypeInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql))
            {
                while (rdr.Read())
                {
                    honorTypeList.Add(HonorTypeFromrdr(rdr));
                }
            }
            return honorTypeList;
        }
        /// <summary>
        /// 得到用户等级类别条数
        /// </summary>
        /// <returns></returns>
        public int GetTotalOfHonorType()
        {
            return m_TotalOfHonorType;
        }
        private static Parameters GetParameters(HonorTypeInfo honorTypeInfo)
        {
            Parameters parms = new Parameters();
            // The names serve both PR_QA_HonorType_Add and PR_QA_HonorType_Update, and the enabled
            // flag travels as a boolean parameter.
            parms.AddInParameter("@HonorTypeID", DbType.Int32, honorTypeInfo.HonorTypeID);
            parms.AddInParameter("@TypeName", DbType.String, honorTypeInfo.TypeName);
            parms.AddInParameter("@OrderID", DbType.Int32, honorTypeInfo.OrderID);
            parms.AddInParameter("@Enable", DbType.Boolean, honorTypeInfo.Enable);
            return parms;
        }
        /// <summary>
        /// 读取数据库用户等级类别
        /// </summary>
        /// <param name="rdr"></param>
        /// <returns></returns>
        private static HonorTypeInfo HonorTypeFromrdr(NullableDataReader rdr)
        {
            HonorTypeInfo honorTypeInfo = new HonorTypeInfo();
            honorTypeInfo.HonorTypeID = rdr.GetInt32("HonorTypeID");
            honorTypeInfo.TypeName = rdr.GetString("TypeName");
            honorTypeInfo.OrderID = rdr.GetInt32("OrderID");
            // Columns are read by name, with Enable read as a boolean, so the queries feeding this
            // method must return all four columns.
            honorTypeInfo.Enable = rdr.GetBoolean("Enable");
            return honorTypeInfo;
        }
    }
}
