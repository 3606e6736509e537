/*
 * Stores terms in PE_SS_Terms and answers questions about them: lookup by id, paging, name checks,
 * date coverage and overlap, and which term is active. ActivitiesStatus marks the active term:
 * DisableTerm writes it for one term and clears it on every other, and the GetActivetiesTerm
 * methods read it back. Add and Update share GetParameters, while GetTermById and GetList share
 * TermFromrdr. GetList keeps the listing total in a field. Deleting a term also removes its rows
 * from the two schedule tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using DradeZo.Framework.Common;
using DradeZo.Framework.Database;

using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.SqlServerDal.Ssms
{
    /// <summary>
    /// 学期数据访问类
    /// </summary>
    public class Term : ITerm
    {
        /// <summary>
        /// Row total from the latest GetList call on this instance; it is 0 before any call.
        /// </summary>
        private int m_TotalOfTerm;

        #region ITerm 成员

        /// <summary>
        /// 添加学期信息
        /// </summary>
        /// <param name="termInfo">学期实体</param>
        /// <returns>是否添加成功</returns>
        public bool Add(TermInfo termInfo)
        {
            Parameters paras = new Parameters();
            // The key is GetMaxId plus one, e.g. 5 gives 6. It is written back onto termInfo
            // before GetParameters copies TermID into @TermID.
            int maxid = GetMaxId() + 1;
            termInfo.TermID = maxid;
            paras.AddInParameter("@TermId", DbType.Int32, termInfo.TermID);

            return DBHelper.ExecuteProc("PR_Ssms_Term_Add", GetParameters(termInfo));
        }

        /// <summary>
        /// 更新学期信息
        /// </summary>
        /// <param name="termInfo">学期实体</param>
        /// <returns>是否更新成功</returns>
        public bool Update(TermInfo termInfo)
        {
            return DBHelper.ExecuteProc("PR_Ssms_Term_Update", GetParameters(termInfo));
        }

        /// <summary>
        /// 根据termId号删除学期
        /// </summary>
        /// <param name="termId">学期Id</param>
        /// <returns>是否删除成功</returns>
        public bool Delete(int termId)
        {
            Parameters paras = new Parameters();
            paras.AddInParameter("@TermId", DbType.Int32, termId);
            // One batch removes the term together with the PE_SS_Schedule and
            // PE_SS_TemporarySchedule rows that carry its TermId, so the term's schedules go with
            // it.
            return DBHelper.ExecuteSql(
                "DELETE FROM PE_SS_Terms WHERE TermId = @TermId;" +
                "DELETE FROM PE_SS_Schedule WHERE TermId = @TermId;" +
                "DELETE FROM PE_SS_TemporarySchedule WHERE TermId = @TermId;"
                , paras);
        }

        /// <summary>
        /// 根据ID检索带有返回值的学期信息 
        /// </summary>
        /// <param name="id">学期ID</param>
        /// <returns>学期信息</returns>
        public TermInfo GetTermById(int id)
        {
            TermInfo termInfo = new TermInfo();

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(
                @"select * from PE_SS_Terms where TermId=@ItemId",
                new Parameters("@ItemId", DbType.Int32, id)))
            {
                // When no row matches, the method returns an instance made by the bool constructor
                // instead of the default-constructed termInfo.
                if (rdr.Read())
                {
                    termInfo = TermFromrdr(rdr);
                }
                else
                {
                    return new TermInfo(true);
                }
            }
            return termInfo;
        }

        /// <summary>
        /// 检索学期列表
        /// </summary>
        /// <param name="startRowIndexId">开始行序号</param>
        /// <param name="maxNumberRows">最大可检索行</param>
        /// <returns>学期列表</returns>
        public IList<TermInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            Database database = DatabaseFactory.CreateDatabase();
            IList<TermInfo> list = new List<TermInfo>();
            // Pages through all terms, highest TermId first, using the shared PR_Common_GetList
            // procedure with an empty filter; @Total is read after the reader is disposed, when
            // ADO.NET has filled output parameters.
            DbCommand cmd = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(cmd, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(cmd, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(cmd, "@SortColumn", DbType.String, "TermId");
            database.AddInParameter(cmd, "@StrColumn", DbType.String, "*");
            database.AddInParameter(cmd, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(cmd, "@TableName", DbType.String, "PE_SS_Terms");
            database.AddOutParameter(cmd, "@Total", DbType.Int32, 0);
            database.AddInParameter(cmd, "Filter", DbType.String, "");

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                while (rdr.Read())
                {
                    list.Add(TermFromrdr(rdr));
                }
            }
            m_TotalOfTerm = (int)database.GetParameterValue(cmd, "@Total");
            return list;
        }

        #region 公共方法

        /// <summary>
        /// Builds the six parameters that the Add and Update procedures share; TermID must already
        /// be set.
        /// </summary>
        private static Parameters GetParameters(TermInfo termInfo)
        {
            Parameters paras = new Parameters();

            paras.AddInParameter("@TermID", DbType.Int32, termInfo.TermID);
            paras.AddInParameter("@TermName", DbType.String, termInfo.TermName);
            paras.AddInParameter("@BeginDate", DbType.DateTime, termInfo.BeginDate);
            paras.AddInParameter("@EndDate", DbType.DateTime, termInfo.EndDate);
            paras.AddInParameter("@ActivitiesStatus", DbType.Boolean, termInfo.ActivitiesStatus);
            paras.AddInParameter("@Remark", DbType.String, termInfo.Remark);

            return paras;
        }
        /// <summary>
        /// Maps the row the caller has just read to a TermInfo by column name.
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
        /// 获取学期最大的下一个Id
        /// </summary>
        /// <returns>最大的下一个Id</returns>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_SS_Terms", "TermID");
        }

        #endregion

        #endregion

        /// <summary>
        /// Checks for a term whose name equals TermName, using ExistsSql on the count query.
        /// </summary>
        public bool ExistsTermName(string TermName)
        {
            Parameters pars = new Parameters();
            pars.AddInParameter("@TermName", DbType.String, TermName);
            return DBHelper.ExistsSql(
                @"SELECT COUNT(*) FROM PE_SS_Terms WHERE TermName = @TermName", pars);
        }
        /// <summary>
        /// The value passed as disabled is written to ActivitiesStatus of termId, and false to
        /// every other term. For example, with terms 1, 2 and 3, DisableTerm(2, true) leaves only
        /// term 2 active, while DisableTerm(2, false) leaves none. Any exception becomes false, so
        /// a thrown error looks the same as a false from ExecuteSql.
        /// </summary>
        public bool DisableTerm(int termId, bool disabled)
        {
            Parameters pars = new Parameters();
            pars.AddInParameter("@TermId", DbType.Int32, termId);
            pars.AddInParameter("@IsDisabled", DbType.Boolean, disabled);
            pars.AddInParameter("@OtherStatus", DbType.Boolean, false);
            try
            {
                return DBHelper.ExecuteSql(
                    "UPDATE PE_SS_Terms SET ActivitiesStatus = @IsDisabled WHERE TermId = @TermId;" +
                    "UPDATE PE_SS_Terms SET ActivitiesStatus = @OtherStatus WHERE TermId != @TermId"
                    , pars);
            }
            catch (Exception)
            {
                return false;
            }
        }
        public string GetActivetiesTermName()
        {
            string result = string.Empty;
            Parameters pars = new Parameters();
            pars.AddInParameter("@Status", DbType.Boolean, true);
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(
                    @"SELECT TermName FROM PE_SS_Terms WHERE ActivitiesStatus = @Status", pars))
            {
                // Every active row is read and the last one wins; without ORDER BY the row order
                // is not defined when several are active, and no active term leaves the empty
                // string.
                while (rdr.Read())
                {
                    result = rdr.GetString("TermName");
                }
            }
            return result;
        }
        public int GetActivetiesTermId()
        {
            int termId = 0;
            Parameters pars = new Parameters();
            pars.AddInParameter("@Status", DbType.Boolean, true);
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(
                    @"SELECT TermId FROM PE_SS_Terms WHERE ActivitiesStatus = @Status", pars))
            {
                // Reads rows the same last-row-wins way as GetActivetiesTermName; 0 is returned
                // when no term is active.
                while (rdr.Read())
                {
                    termId = rdr.GetInt32("TermId");
                }
            }
            return termId;
        }
        public string GetTermNameBy(int termId)
        {
            string result = string.Empty;
            Parameters pars = new Parameters();
            pars.AddInParameter("@TermId", DbType.Int32, termId);
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(
                    @"SELECT TermName FROM PE_SS_Terms WHERE TermId = @TermId", pars))
            {
                while (rdr.Read())
                {
                    result = rdr.GetString("TermName");
                }

                // Returning inside the using block still disposes the reader; an unknown termId
                // gives the empty string.
                return result;
            }
        }
        public string GetTermRemarkBy(int termId)
        {
            string result = string.Empty;
            Parameters pars = new Parameters();
            pars.AddInParameter("@TermId", DbType.Int32, termId);
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(
                    @"SELECT Remark FROM PE_SS_Terms WHERE TermId = @TermId", pars))
            {
                while (rdr.Read())
                {
                    result = rdr.GetString("Remark");
                }

                // Does the same lookup as GetTermNameBy, but for the Remark column.
                return result;
            }
        }

        public bool IsContainTermTime(string beginTime, string endTime)
        {
            Parameters pars = new Parameters();
            // Both strings go through DataConverter.CDate, and .Date drops the time part, so only
            // calendar days are compared.
            pars.AddInParameter("@BeginDate", DbType.DateTime, DataConverter.CDate(beginTime).Date);
            pars.AddInParameter("@EndDate", DbType.DateTime, DataConverter.CDate(endTime).Date);
            // Returns true when a single term's range covers both days inclusively, e.g. a term
            // from day 1 to day 100 contains a request from day 10 to day 20 but not one from day
            // 90 to day 110.
            return
                DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_SS_Terms WHERE BeginDate <= @BeginDate AND EndDate >= @EndDate", pars);
                    
        }

        public bool IsTimeConflict(DateTime beginTime, DateTime endTime, int termId)
        {
            Parameters pars = new Parameters();
            pars.AddInParameter("@BeginDate", DbType.DateTime, beginTime);
            pars.AddInParameter("@EndDate", DbType.DateTime, endTime);
            pars.AddInParameter("@TermId", DbType.Int32, termId);

            // Two ranges overlap when each begins before the other ends; the strict comparisons
            // mean a range that starts exactly at another term's EndDate is not a conflict.
            // TermId<>@TermId skips the term's own row, so an edited term is not compared with
            // itself.
            return
                DBHelper.ExistsSql(
                    @"SELECT COUNT(*) FROM PE_SS_Terms WHERE TermId<>@TermId AND @BeginDate < EndDate AND @EndDate > BeginDate", pars);
        }
    }
}
