/*
 * Reads and writes PE_SS_Terms rows, each with a name, begin and end dates, an ActivitiesStatus
 * flag and a remark. Add and Update call stored procedures with parameters from GetParameters, and
 * GetList pages through PR_Common_GetList, keeping the @Total output in m_TotalOfTerm. A true
 * ActivitiesStatus marks the current term: DisableTerm sets one term's flag and clears it on every
 * other row in one batch, and SetStatus clears it on all rows. GetActivetiesTermName and
 * GetActivetiesTermId read the flagged rows. Lookups by id return an empty string or 0 when
 * nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.SqlServerDal.Ssms
{
    /// <summary>
    /// 学期数据访问类。
    /// </summary>
    public class Term : ITerm
    {
        private int m_TotalOfTerm;

        /// <summary>
        /// 添加一条学期资料。
        /// </summary>
        public bool Add(TermInfo termInfo)
        {
            Parameters parms = new Parameters();
            // The new id is the highest TermID plus one, e.g. 13 when the highest is 12. It is
            // stored on termInfo, which GetParameters then sends as @TermID.
            int id = GetMaxId() + 1;
            termInfo.TermID = id;
            parms.AddInParameter("@TermId", DbType.Int32, termInfo.TermID);
            return DBHelper.ExecuteProc("PR_Ssms_Term_Add", GetParameters(termInfo));
        }

        /// <summary>
        /// 修改一条学期资料。
        /// </summary>
        public bool Update(TermInfo termInfo)
        {
            return DBHelper.ExecuteProc("PR_Ssms_Term_Update", GetParameters(termInfo));
        }

        /// <summary>
        /// 删除一条学期资料。
        /// </summary>
        public bool Delete(int termId)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@TermId", DbType.Int32, termId);
            string strCmd = "DELETE FROM PE_SS_Terms WHERE TermId = @TermId;" +
                "DELETE FROM PE_SS_Terms WHERE TermId = @TermId";
            return DBHelper.ExecuteSql(strCmd, parms);
        }

        /// <summary>
        /// 根据Id获取学期对象。
        /// </summary>
        public TermInfo GetTermById(int id)
        {
            var parms = new Parameters("@ItemId", DbType.Int32, id);

            // Returns null, not an empty object, when no term has this id.
            TermInfo termInfo = new TermInfo();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("select * from PE_SS_Terms where TermId=@ItemId", parms))
            {
                if (rdr.Read())
                {
                    termInfo = TermFromrdr(rdr);
                }
                else
                {
                    termInfo = null;
                }
            }
            return termInfo;
        }

        /// <summary>
        /// 获取学期分页数据列表。
        /// </summary>
        /// <param name="startRowIndexId">开始索引。</param>
        /// <param name="maxNumberRows">读取行数。</param>
        /// <returns>IList&lt;TermInfo&gt; list</returns>
        public IList<TermInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            var db = DatabaseFactory.CreateDatabase();
            IList<TermInfo> list = new List<TermInfo>();

            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            // Sorting ActivitiesStatus in descending order places terms flagged true before those
            // flagged false. This code sets no order among rows that share the same flag.
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ActivitiesStatus");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_SS_Terms");
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            db.AddInParameter(dbCommand, "Filter", DbType.String, "");
            using (var rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    list.Add(TermFromrdr(rdr));
                }
            }

            // Read after the reader is disposed, because the output parameter is only filled in
            // once the reader is closed.
            m_TotalOfTerm = (int)db.GetParameterValue(dbCommand, "@Total");

            return list;
        }

        /// <summary>
        /// Add and Update share this set, so both procedures receive all six values, including the
        /// id.
        /// </summary>
        private static Parameters GetParameters(TermInfo termInfo)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@TermID", DbType.Int32, termInfo.TermID);
            parms.AddInParameter("@TermName", DbType.String, termInfo.TermName);
            parms.AddInParameter("@BeginDate", DbType.DateTime, termInfo.BeginDate);
            parms.AddInParameter("@EndDate", DbType.DateTime, termInfo.EndDate);
            parms.AddInParameter("@ActivitiesStatus", DbType.Boolean, termInfo.ActivitiesStatus);
            parms.AddInParameter("@Remark", DbType.String, termInfo.Remark);
            return parms;
        }
        /// <summary>
        /// The reader must already be positioned on a row; the six columns are copied as read.
        /// </summary>
        private static TermInfo TermFromrdr(NullableDataReader rdr)
        {
            TermInfo termInfo = new TermInfo();
            termInfo.TermID = rdr.GetInt32("TermID");
            termInfo.TermName = rdr.GetString("TermName");
            termInfo.BeginDate = rdr.GetDateTime("BeginDate");
            termInfo.EndDate = rdr.GetDateTime("EndDate");
            termInfo.ActivitiesStatus = rdr.GetBoolean("ActivitiesStatus");
            termInfo.Remark = rdr.GetString("Remark");
            return termInfo;
        }
        /// <summary>
        /// 获取最大ID
        /// </summary>
        public int GetMaxId()
        {
            // Add uses this value plus one as the next id.
            return DBHelper.GetMaxId("PE_SS_Terms", "TermID");
        }

        /// <summary>
        /// 判断学期名称是否存在
        /// </summary>
        public bool ExistsTermName(string TermName)
        {
            // Exact match on the name across all rows; no TermId is excluded, so a term's own
            // current name also counts as existing.
            var parms = new Parameters();
            parms.AddInParameter("@TermName", DbType.String, TermName);
            string strCmd = "SELECT COUNT(*) FROM PE_SS_Terms WHERE TermName = @TermName";
            return DBHelper.ExistsSql(strCmd, parms);
        }


        /// <summary>
        /// 启用和禁用学期
        /// </summary>
        /// <param name="termId">学期资料ID</param>
        /// <param name="disabled">禁用状态</param>
        public bool DisableTerm(int termId, bool disabled)
        {

            // The disabled argument is written as the ActivitiesStatus value itself.
            // DisableTerm(2, true) on terms 1, 2 and 3 leaves only term 2 true. DisableTerm(2,
            // false) leaves all three false.
            Parameters parms = new Parameters();
            parms.AddInParameter("@TermId", DbType.Int32, termId);
            parms.AddInParameter("@IsDisabled", DbType.Boolean, disabled);
            parms.AddInParameter("@OtherStatus", DbType.Boolean, false);

            // The second statement changes every row except @TermId, so after the batch at most
            // one term is flagged.
            string strCmd = "UPDATE PE_SS_Terms SET ActivitiesStatus = @IsDisabled WHERE TermId = @TermId;" +
                "UPDATE PE_SS_Terms SET ActivitiesStatus = @OtherStatus WHERE TermId != @TermId";

            // Any exception is caught and reported as false, so a caller cannot tell a database
            // error from any other failure.
            try
            {
                return DBHelper.ExecuteSql(strCmd, parms);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 取消所有学期的状态
        /// </summary>
        public bool SetStatus()
        {
            // Sets ActivitiesStatus to false on every row, after which GetActivetiesTermId returns
            // 0 and GetActivetiesTermName returns an empty string.
            Parameters parms = new Parameters();
            parms.AddInParameter("@OtherStatus", DbType.Boolean, false);
            string strCmd = "UPDATE PE_SS_Terms SET ActivitiesStatus = @OtherStatus";

            try
            {
                return DBHelper.ExecuteSql(strCmd, parms);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 获取当前学期的名称
        /// </summary>
        public string GetActivetiesTermName()
        {
            string strName = string.Empty;
            string strCmd = "SELECT TermName FROM PE_SS_Terms WHERE ActivitiesStatus = @Status";
            var parms = new Parameters();
            parms.AddInParameter("@Status", DbType.Boolean, true);

            using (NullableDataReader reader = DBHelper.ExecuteReaderSql(strCmd, parms))
            {
                // If several rows are flagged, the loop keeps the name from the last row read;
                // with none, the empty string remains.
                while (reader.Read())
                {
                    strName = reader.GetString("TermName");
                }
            }
            return strName;
        }

        /// <summary>
        /// 获取当前学期ID
        /// </summary>
        public int GetActivetiesTermId()
        {
            // Stays 0 when no term is flagged; with several flagged terms, the last row read wins.
            int rId = 0;
            string strCmd = "SELECT TermId FROM PE_SS_Terms WHERE ActivitiesStatus = @Status";
            var parms = new Parameters();
            parms.AddInParameter("@Status", DbType.Boolean, true);

            using (NullableDataReader reader = DBHelper.ExecuteReaderSql(strCmd, parms))
            {
                while (reader.Read())
                {
                    rId = reader.GetInt32("TermId");
                }
            }
            return rId;
        }

        /// <summary>
        /// 获取指定学期名称
        /// </summary>
        public string GetTermNameBy(int termId)
        {
            // Stays empty when no term has this id. The return inside the using block still
            // disposes the reader.
            string termName = string.Empty;
            string strCmd = "SELECT TermName FROM PE_SS_Terms WHERE TermId = @TermId";
            var parms = new Parameters();
            parms.AddInParameter("@TermId", DbType.Int32, termId);

            using (NullableDataReader reader = DBHelper.ExecuteReaderSql(strCmd, parms))
            {
                while (reader.Read())
                {
                    termName = reader.GetString("TermName");
                }
                return termName;
            }
        }

        /// <summary>
        /// 获取指定学期的备注
        /// </summary>
        public string GetTermRemarkBy(int termId)
        {
            // Stays empty when no term has this id; otherwise it holds whatever the reader's
            // GetString returns for Remark.
            string remark = string.Empty;
            string strCmd = "SELECT Remark FROM PE_SS_Terms WHERE TermId = @TermId";
            var parms = new Parameters();
            parms.AddInParameter("@TermId", DbType.Int32, termId);

            using (NullableDataReader reader = DBHelper.ExecuteReaderSql(strCmd, parms))
            {
                while (reader.Read())
                {
                    remark = reader.GetString("Remark");
                }
                return remark;
            }
        }
    }
}
