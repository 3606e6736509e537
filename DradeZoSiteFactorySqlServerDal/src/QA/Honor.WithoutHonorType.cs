/*
 * Reads and writes user honor levels in PE_QA_Honor. Each level belongs to a category through its
 * Type column and covers a point range from MinPoint to MaxPoint. New ids come from
 * DBHelper.GetMaxId plus one, and Add and Update go through stored procedures fed by
 * GetParameters, while the other writes use inline SQL. CheckIsIncluded tests a proposed range for
 * overlap with the other levels of the same category, and GetMaxPointByHonorTypeId gives the
 * highest MaxPoint in a category. GetList pages through a shared paging procedure and keeps the
 * procedure's row total in an instance field, which GetTotalOfHonor returns afterwards.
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
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.SqlServerDal.QA
{
    /// <summary>
    /// <para>创建时间：2010-1-15</para>
    /// <para>功能描述：问政--用户等级</para>
    /// </summary>
    public class Honor : IHonor
    {
        private int m_TotalOfHonor;
        /// <summary>
        /// 获取用户等级的最大Id
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // Returns the largest HonorID as computed by DBHelper.GetMaxId, and Add uses this
            // value plus one for new rows.
            return DBHelper.GetMaxId("PE_QA_Honor", "HonorID");
        }
        /// <summary>
        /// 查看用户等级分类是否存在
        /// </summary>
        /// <param name="honorTypeId"></param>
        /// <returns></returns>
        public bool Exist(int honorTypeId)
        {
            // The count is of honor rows whose Type equals the category id. It therefore tells
            // whether any level uses the category, not whether the category row exists in
            // PE_QA_HonorType.
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_QA_Honor WHERE Type = " + honorTypeId);
        }
        /// <summary>
        /// 单个插入-添加用户等级
        /// </summary>
        /// <param name="honorInfo"></param>
        /// <returns></returns>
        public bool Add(HonorInfo honorInfo)
        {
            // Only a non-positive HonorID is replaced. With a table maximum of 7 and HonorID 0 the
            // new row gets 8, while a caller-supplied 12 is kept.
            if (honorInfo.HonorID <= 0)
            {
                honorInfo.HonorID = GetMaxId() + 1;
            }
            return DBHelper.ExecuteProc("PR_QA_Honor_Add", GetParameters(honorInfo));
        }
        /// <summary>
        /// 更新用户等级
        /// </summary>
        /// <param name="honorInfo"></param>
        /// <returns></returns>
        public bool Update(HonorInfo honorInfo)
        {
            Parameters parms = GetParameters(honorInfo);
            parms.AddInParameter("@HonorID", DbType.Int32, honorInfo.HonorID);
            return DBHelper.ExecuteProc("PR_QA_Honor_Update", GetParameters(honorInfo));
        }
        /// <summary>
        /// 更新用户等级
        /// </summary>
        /// <param name="honorId"></param>
        /// <param name="type"></param>
        /// <param name="grade"></param>
        /// <param name="honor"></param>
        /// <param name="minPoint"></param>
        /// <returns></returns>
        public bool UpdateHonor(int honorId, int type, string grade, string honor, int minPoint,int maxPoint)
        {
            Parameters parms = new Parameters();
            // This path uses inline SQL instead of a stored procedure. HonorID is set to its own
            // value, so the key does not change.
            parms.AddInParameter("@honorId", DbType.Int32, honorId);
            parms.AddInParameter("@type", DbType.Int32, type);
            parms.AddInParameter("@grade", DbType.String, grade);
            parms.AddInParameter("@honor", DbType.String, honor);
            parms.AddInParameter("@minPoint", DbType.Int32, minPoint);
            parms.AddInParameter("@maxPoint", DbType.Int32, maxPoint);
            string sql = "UPDATE PE_QA_Honor SET HonorID=@honorId,Type=@type,Grade=@grade,Honor=@honor,MinPoint=@minPoint,MaxPoint=@maxPoint " + "WHERE HonorID=@honorId";
            return DBHelper.ExecuteSql(sql, parms);
        }
        /// <summary>
        /// 删除用户等级
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Delete(string id)
        {
            // id is a list of ids that passes through DBHelper.ToValidId into an IN clause, so
            // several levels are deleted in one statement.
            return DBHelper.ExecuteSql("Delete From PE_QA_Honor WHERE HonorID IN ("+DBHelper.ToValidId(id)+")");
        }
        /// <summary>
        /// 获取用户等级最大分值
        /// </summary>
        /// <param name="honorTypeId">用户等级类别</param>
        /// <returns></returns>
        public int GetMaxPointByHonorTypeId(int honorTypeId)
        {
            int maxPoint = 0;
            // MAX always yields one row, so Read succeeds even for a category with no levels. The
            // column is then NULL, and the result depends on how NullableDataReader.GetInt32 reads
            // it. The 0 default applies only if no row is read.
            string sql = "SELECT max(MaxPoint) AS 'MaxPoint' FROM PE_QA_Honor WHERE Type = " + honorTypeId;
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql))
            {
                if (rdr.Read())
                {
                    maxPoint = rdr.GetInt32("MaxPoint");
                }
            }
            return maxPoint;
        }
        /// <summary>
        /// 检测用户等级分值是否在某等级范围内
        /// </summary>
        /// <param name="honorId"></param>
        /// <param name="honorTypeId"></param>
        /// <param name="minPoint"></param>
        /// <returns></returns>
        public bool CheckIsIncluded(int honorId, int honorTypeId, int minPoint, int maxPoint)
        {
            // The format arguments put maxPoint in {2} and minPoint in {3}, so a row matches when
            // its range overlaps [minPoint, maxPoint] with inclusive ends. For example, an
            // existing 0–100 level overlaps a proposed 50–150 (0 <= 150 and 100 >= 50) and also
            // 100–200, but not 101–200, because 100 >= 101 fails. The HonorId <> condition leaves
            // out the level being checked.
            string sql = "SELECT TOP 1 * FROM PE_QA_Honor WHERE Type = {0} AND HonorId <> {1} AND MinPoint <= {2} AND MaxPoint >= {3}";
            return DBHelper.ExistsSql(string.Format(sql, new object[] { honorTypeId, honorId, maxPoint, minPoint }));
        }
        /// <summary>
        /// 获取全部用户等级Id
        /// </summary>
        /// <param name="honorTypeId"></param>
        /// <returns></returns>
        public string GetHonorId(string honorTypeId)
        {
            StringBuilder sid = new StringBuilder();
            // honorTypeId may list several categories, which go through DBHelper.ToValidId into an
            // IN clause. Every matching HonorID is joined by StringHelper.AppendString, and an
            // empty string is returned when none match.
            string sql = "SELECT HonorID FROM PE_QA_Honor WHERE Type IN("+DBHelper.ToValidId(honorTypeId)+")";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql))
            {
                while (rdr.Read())
                {
                    StringHelper.AppendString(sid, rdr.GetInt32("HonorID").ToString());
                }
            }
            return sid.ToString();
        }
        /// <summary>
        /// 根据用户等级Id获取用户等级
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public HonorInfo GetHonorById(int id)
        {
            HonorInfo honorInfo = new HonorInfo();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_QA_Honor WHERE HonorID=@HonorID", new Parameters("@HonorID",DbType.Int32,id)))
            {
                if (rdr.Read())
                {
                    honorInfo = HonorFromrdr(rdr);
                }
                else
                {
                    // When no row matches, the entity built with the true constructor argument is
                    // returned, so this method never returns null.
                    honorInfo = new HonorInfo(true);
                }
            }
            return honorInfo;
        }
        /// <summary>
        /// 分页获取用户等级
        /// </summary>
        /// <param name="startRowIndexId"></param>
        /// <param name="maxNumberRows"></param>
        /// <param name="honorTypeId"></param>
        /// <returns></returns>
        public IList<HonorInfo> GetList(int startRowIndexId, int maxNumberRows,int honorTypeId)
        {
            // The Enterprise Library Database is used here so that the @Total output parameter can
            // be read from the same command after execution.
            Database database = DatabaseFactory.CreateDatabase();
            IList<HonorInfo> honorList = new List<HonorInfo>();

            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            // Levels come back sorted by MinPoint ascending, lowest point range first.
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "MinPoint");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "ASC");
            // A honorTypeId of 0 means all categories, with an empty filter. Any other value
            // becomes the filter text Type=n, for example Type=3.
            if (honorTypeId == 0)
            {
                database.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            }
            else
            {
                database.AddInParameter(dbCommand, "@Filter", DbType.String, "Type=" + honorTypeId);
            }
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_Honor");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    honorList.Add(HonorFromrdr(rdr));
                }
            }
            // The output value is read after the using block has closed the reader, because
            // ADO.NET fills output parameters only once the reader is closed.
            m_TotalOfHonor = (int)database.GetParameterValue(dbCommand, "@Total");
            return honorList;
        }
        /// <summary>
        /// 获取用户等级条数
        /// </summary>
        /// <returns></returns>
        public int GetTotalOfHonor()
        {
            return m_TotalOfHonor;
        }
        private static Parameters GetParameters(HonorInfo honorInfo)
        {
            Parameters parms = new Parameters();
            // The parameter names serve both PR_QA_Honor_Add and PR_QA_Honor_Update. @HonorID is
            // included, so Add passes the id it computed.
            parms.AddInParameter("@HonorID", DbType.Int32, honorInfo.HonorID);
            parms.AddInParameter("@Type", DbType.Int32, honorInfo.Type);
            parms.AddInParameter("@Grade", DbType.String, honorInfo.Grade);
            parms.AddInParameter("@Honor", DbType.String, honorInfo.Honor);
            parms.AddInParameter("@MinPoint", DbType.Int32, honorInfo.MinPoint);
            parms.AddInParameter("@MaxPoint", DbType.Int32, honorInfo.MaxPoint);
            return parms;
        }
        /// <summary>
        /// 读取数据库用户等级
        /// </summary>
        /// <param name="rdr"></param>
        /// <returns></returns>
        private static HonorInfo HonorFromrdr(NullableDataReader rdr)
        {
            HonorInfo honorInfo = new HonorInfo();
            // Columns are read by name, so the queries feeding this method must return all six
            // columns of PE_QA_Honor used here.
            honorInfo.HonorID = rdr.GetInt32("HonorID");
            honorInfo.Type = rdr.GetInt32("Type");
            honorInfo.Grade = rdr.GetString("Grade");
            honorInfo.Honor = rdr.GetString("Honor");
            honorInfo.MinPoint = rdr.GetInt32("MinPoint");
            honorInfo.MaxPoint = rdr.GetInt32("MaxPoint");
            return honorInfo;
        }
    }
}
