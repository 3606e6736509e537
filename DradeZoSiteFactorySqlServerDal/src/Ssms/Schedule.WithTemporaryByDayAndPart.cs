/*
 * Reads and writes class timetables in PE_SS_Schedule and temporary timetable entries in
 * PE_SS_TemporarySchedule. Schedule add and update go through stored procedures, and their
 * parameters come from GetParameters; temporary entries, deletes and lookups use inline SQL run
 * through DBHelper. Query results are mapped into model objects by ScheduleFromrdr or
 * TemporaryScheduleFromrdr, or copied into DataTables with fixed column sets. The database does
 * not assign new ids: Add and AddTemporary read the current maximum id, add one and write the
 * result back into the object they were given. GetList leaves the paging total in the instance
 * field m_TotalOfSchedule.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Collections;
using DradeZo.SiteFactory.Enumerations;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.SqlServerDal.Ssms
{
    /// <summary>
    /// 类Schedule。
    /// </summary>
    public class Schedule : DradeZo.SiteFactory.IDal.Ssms.ISchedule
    {
        #region 属性
        private int m_TotalOfSchedule;
        #endregion 属性
        #region 添加
        /// <summary>
        /// 添加课表信息，添加成功后返回true。
        /// </summary>
        /// <param name="scheduleInfo">要添加的scheduleInfo。</param>
        public bool Add(ScheduleInfo scheduleInfo)
        {
            Parameters _parameters = new Parameters();
            // The new id is the current maximum ScheduleId plus one. For example, a stored maximum
            // of 41 gives 42. It is written into scheduleInfo before the parameters are built, so
            // the caller's object carries the id afterwards.
            int maxId = GetMaxId();
            maxId = maxId + 1;
            scheduleInfo.ScheduleId = maxId;
            _parameters.AddInParameter("@ScheduleId", DbType.Int32, scheduleInfo.ScheduleId);

            // GetParameters reads ScheduleId from scheduleInfo, so the id assigned just above is
            // the one sent to the add procedure.
            return DBHelper.ExecuteProc("PR_Ssms_Schedule_Add", GetParameters(scheduleInfo));
        }

        /// <summary>
        /// 添加临时课表信息，添加成功后返回true。
        /// </summary>
        /// <param name="temporaryScheduleInfo">要添加的temporaryScheduleInfo。</param>
        public bool AddTemporary(TemporaryScheduleInfo temporaryScheduleInfo)
        {
            Parameters _parameters = new Parameters();
            // Works the same way as Add, but on the maximum TemporaryScheduleID of the temporary
            // table. A maximum of 9 makes this entry 10.
            int maxId = DBHelper.GetMaxId("PE_SS_TemporarySchedule", "TemporaryScheduleID");
            maxId = maxId + 1;
            // Written back so that the caller can later pass this id to UpateTemporary or
            // DeleteTemporary.
            temporaryScheduleInfo.TemporaryScheduleID = maxId;
            _parameters.AddInParameter("@TemporaryScheduleID", DbType.Int32, temporaryScheduleInfo.TemporaryScheduleID);
            _parameters.AddInParameter("@ClassId", DbType.Int32, temporaryScheduleInfo.ClassId);
            _parameters.AddInParameter("@Weekday", DbType.String, temporaryScheduleInfo.Weekday);
            _parameters.AddInParameter("@PartID", DbType.Int32, temporaryScheduleInfo.PartID);
            _parameters.AddInParameter("SubjectID", DbType.Int32, temporaryScheduleInfo.SubjectID);
            _parameters.AddInParameter("@TeacherID", DbType.Int32, temporaryScheduleInfo.TeacherID);
            _parameters.AddInParameter("@TermId", DbType.Int32, temporaryScheduleInfo.TermId);
            _parameters.AddInParameter("@Remark", DbType.String, temporaryScheduleInfo.Remark);
            // BeginTime and EndTime are bound as DateTime. They mark the span in which the
            // temporary entry applies.
            _parameters.AddInParameter("@BeginTime", DbType.DateTime, temporaryScheduleInfo.BeginTime);
            _parameters.AddInParameter("@EndTime", DbType.DateTime, temporaryScheduleInfo.EndTime);
            // Inserts all ten columns in one statement, and each value is bound by name from the
            // parameters above.
            string TSql = "INSERT INTO [PE_SS_TemporarySchedule](TemporaryScheduleID, ClassId, Weekday, PartID, SubjectID, TeacherID, TermId, Remark, BeginTime, EndTime)"
                        + " VALUES (@TemporaryScheduleID, @ClassId, @Weekday, @PartID, @SubjectID, @TeacherID, @TermId, @Remark, @BeginTime, @EndTime)";
            return DBHelper.ExecuteSql(TSql, _parameters);
        }
        #endregion 添加

        #region 修改
        /// <summary>
        /// 修改课表信息，修改成功后返回true。
        /// </summary>
        /// <param name="scheduleInfo">要更改的scheduleInfo。</param>
        public bool Update(ScheduleInfo scheduleInfo)
        {
            // Sends the same parameter set that Add sends. The procedure receives the row's
            // existing ScheduleId taken from scheduleInfo, so that id must already be set.
            return DBHelper.ExecuteProc("PR_Ssms_Schedule_Update", GetParameters(scheduleInfo));
        }
        
        /// <summary>
        /// 修改临时课表信息，修改成功后返回true。
        /// </summary>
        /// <param name="temporaryScheduleInfo">要更改的temporaryScheduleInfo。</param>
        public bool UpateTemporary(TemporaryScheduleInfo temporaryScheduleInfo)
        {

            // Only the weekday, part, subject, teacher and time span are bound and updated.
            // ClassId, TermId and Remark keep their stored values, and the row is matched by
            // TemporaryScheduleID alone.
            Parameters _parameters = new Parameters();
            _parameters.AddInParameter("@TemporaryScheduleID", DbType.Int32, temporaryScheduleInfo.TemporaryScheduleID);
            _parameters.AddInParameter("@Weekday", DbType.String, temporaryScheduleInfo.Weekday);
            _parameters.AddInParameter("@PartID", DbType.Int32, temporaryScheduleInfo.PartID);
            _parameters.AddInParameter("SubjectID", DbType.Int32, temporaryScheduleInfo.SubjectID);
            _parameters.AddInParameter("@TeacherID", DbType.Int32, temporaryScheduleInfo.TeacherID);
            _parameters.AddInParameter("@BeginTime", DbType.DateTime, temporaryScheduleInfo.BeginTime);
            _parameters.AddInParameter("@EndTime", DbType.DateTime, temporaryScheduleInfo.EndTime);
            string TSql = "UPDATE [PE_SS_TemporarySchedule] SET Weekday = @Weekday, PartID = @PartID, SubjectID = @SubjectID, TeacherID = @TeacherID, BeginTime = @BeginTime, EndTime = @EndTime"
                +" WHERE TemporaryScheduleID = @TemporaryScheduleID";
            return DBHelper.ExecuteSql(TSql, _parameters);
        }
        #endregion 修改

        #region 删除
        /// <summary>
        /// 删除编号为"scheduleId"的数据，删除成功返回true。
        /// </summary>
        /// <param name="scheduleId">"要删除的scheduleId"</param>
        public bool Delete(int scheduleId)
        {
            Parameters _parameters = new Parameters();
            // Only the schedule id is bound. The statement below removes rows of PE_SS_Schedule
            // with that id and touches no temporary entries.
            _parameters.AddInParameter("@ScheduleId", DbType.Int32, scheduleId);

            return DBHelper.ExecuteSql("DELETE FROM PE_SS_Schedule WHERE ScheduleId = @ScheduleId", _parameters);
        }


        /// <summary>
        /// Removes one temporary entry by its id. The regular timetable rows in PE_SS_Schedule are
        /// left as they are.
        /// </summary>
        public bool DeleteTemporary(int temporaryScheduleID)
        {
            Parameters _parameters = new Parameters();
            _parameters.AddInParameter("@TemporaryScheduleID", DbType.Int32, temporaryScheduleID);

            return DBHelper.ExecuteSql("DELETE FROM PE_SS_TemporarySchedule WHERE TemporaryScheduleID = @TemporaryScheduleID", _parameters);
        }
        #endregion 删除

        #region 读取
        /// <summary>
        /// 返回班级编号为"classId"、学期编号为"termId"的课表信息。
        /// </summary>
        public ScheduleInfo GetScheduleById(int classId,int termId)
        {
            // Starts as an empty ScheduleInfo, so when no row matches, the caller gets a blank
            // object rather than null. GetTemporaryScheduleById returns null in that case instead.
            ScheduleInfo scheduleInfo = new ScheduleInfo();
            Parameters _parameters = new Parameters();
            _parameters.AddInParameter("@ClassId", DbType.Int32, classId);
            _parameters.AddInParameter("@TermId", DbType.Int32, termId);
            const string TSql = "select * from PE_SS_Schedule where ClassId = @ClassId AND TermId = @TermId";

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(TSql, _parameters))
            {
                // Only the first returned row is mapped and any other matches are ignored. The
                // query has no ORDER BY, so the server decides which matching row comes first.
                if (rdr.Read())
                {
                    scheduleInfo = ScheduleFromrdr(rdr);
                }
            }
            return scheduleInfo;
        }
        /// <summary>
        /// 通过日期和时间段查询临时调度表
        /// </summary>
        public TemporaryScheduleInfo GetTemporaryScheduleById(int classId, string weekDay,int partId,int termId)
        {
            // The lookup key is class, term, weekday and part together. If several temporary
            // entries share that key, only the first one read is mapped.
            TemporaryScheduleInfo temporaryScheduleInfo = new TemporaryScheduleInfo();
            Parameters _parameters = new Parameters();
            _parameters.AddInParameter("@ClassID", DbType.Int32, classId);
            _parameters.AddInParameter("@WeekDay", DbType.String, weekDay);
            _parameters.AddInParameter("@PartID", DbType.Int32, partId);
            _parameters.AddInParameter("@TermId", DbType.Int32, termId);
            const string TSql = "SELECT * FROM PE_SS_TemporarySchedule WHERE ClassId = @ClassID AND TermId = @TermId AND WeekDay=@WeekDay AND PartID=@PartID";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(TSql, _parameters))
            {
                if (rdr.Read())
                {
                    temporaryScheduleInfo = TemporaryScheduleFromrdr(rdr);
                }
                else
                {
                    // Null signals that no temporary entry exists for this slot, so callers must
                    // check for null before using the result.
                    temporaryScheduleInfo = null;
                }
            }
            return temporaryScheduleInfo;
        }
        /// <summary>
        /// 返回课表信息列表。
        /// </summary>
        public IList<ScheduleInfo> GetList(int startRowIndexId, int maxNumberRows)
        {

            // Fetches one page of PE_SS_Schedule through the shared PR_Common_GetList procedure,
            // with all columns sorted by ScheduleId ascending. startRowIndexId and maxNumberRows
            // are passed through unchanged as @StartRows and @PageSize.
            Database database = DatabaseFactory.CreateDatabase();
            IList<ScheduleInfo> lists = new List<ScheduleInfo>();

            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ScheduleId");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "ASC");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_SS_Schedule");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            database.AddInParameter(dbCommand, "Filter", DbType.String, "");

            // The data reader from the Enterprise Library Database is wrapped so that rows can be
            // read by column name in ScheduleFromrdr.
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    lists.Add(ScheduleFromrdr(rdr));
                }
            }
            // The output parameter is read after the using block has closed the reader, because
            // ADO.NET fills output parameters only once the reader is closed.
            m_TotalOfSchedule = (int)database.GetParameterValue(dbCommand, "@Total");
            return lists;
        }
        #endregion 读取
        #region 通用
        /// <summary>
        /// Shared by Add and Update, so both stored procedures get the same eight named values
        /// taken from scheduleInfo.
        /// </summary>
        private static Parameters GetParameters(ScheduleInfo scheduleInfo)
        {
            Parameters _parameters = new Parameters();
            _parameters.AddInParameter("@ScheduleId", DbType.Int32, scheduleInfo.ScheduleId);
            _parameters.AddInParameter("@ClassId", DbType.Int32, scheduleInfo.ClassId);
            _parameters.AddInParameter("@Weekday", DbType.String, scheduleInfo.Weekday);
            _parameters.AddInParameter("@PartID", DbType.Int32, scheduleInfo.PartID);
            _parameters.AddInParameter("SubjectID", DbType.Int32, scheduleInfo.SubjectID);
            _parameters.AddInParameter("@TeacherID", DbType.Int32, scheduleInfo.TeacherID);
            _parameters.AddInParameter("@TermId", DbType.Int32, scheduleInfo.TermId);
            _parameters.AddInParameter("@Remark", DbType.String, scheduleInfo.Remark);

            return _parameters;
        }

        /// <summary>
        /// Copies the row the reader is currently positioned on, looking up each column by name.
        /// The caller must already have called Read and got true.
        /// </summary>
        private static ScheduleInfo ScheduleFromrdr(NullableDataReader rdr)
        {
            ScheduleInfo scheduleInfo = new ScheduleInfo();
            scheduleInfo.ScheduleId = rdr.GetInt32("ScheduleId");
            scheduleInfo.ClassId = rdr.GetInt32("ClassId");
            scheduleInfo.Weekday = rdr.GetString("Weekday");
            scheduleInfo.PartID = rdr.GetInt32("PartID");
            scheduleInfo.SubjectID = rdr.GetInt32("SubjectID");
            scheduleInfo.TeacherID = rdr.GetInt32("TeacherID");
            scheduleInfo.TermId = rdr.GetInt32("TermId");
            scheduleInfo.Remark = rdr.GetString("Remark");
            return scheduleInfo;
        }
        /// <summary>
        /// Works like ScheduleFromrdr, and in addition reads BeginTime and EndTime as DateTime
        /// values.
        /// </summary>
        private static TemporaryScheduleInfo TemporaryScheduleFromrdr(NullableDataReader rdr)
        {
            TemporaryScheduleInfo temporaryScheduleInfo = new TemporaryScheduleInfo();
            temporaryScheduleInfo.TemporaryScheduleID = rdr.GetInt32("TemporaryScheduleID");
            temporaryScheduleInfo.ClassId = rdr.GetInt32("ClassId");
            temporaryScheduleInfo.Weekday = rdr.GetString("Weekday");
            temporaryScheduleInfo.PartID = rdr.GetInt32("PartID");
            temporaryScheduleInfo.SubjectID = rdr.GetInt32("SubjectID");
            temporaryScheduleInfo.TeacherID = rdr.GetInt32("TeacherID");
            temporaryScheduleInfo.TermId = rdr.GetInt32("TermId");
            temporaryScheduleInfo.Remark = rdr.GetString("Remark");
            temporaryScheduleInfo.BeginTime = rdr.GetDateTime("BeginTime");
            temporaryScheduleInfo.EndTime = rdr.GetDateTime("EndTime");
            return temporaryScheduleInfo;
        }
        #endregion 通用

        #region 扩展
        #region 返回最大的id
        /// <summary>
        /// Returns the largest ScheduleId as reported by DBHelper.GetMaxId. Add adds one to this
        /// value to form the next id.
        /// </summary>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_SS_Schedule", "ScheduleId");
        }
        #endregion
        #region 通过条件返回某个课表
        /// <summary>
        /// type chooses the filter. 1 filters by class in the term, 2 by teacher in the term, and 3
        /// by a mix of weekday, part and subject in the term. Any other value reads every row of
        /// every term. In cases 1 and 2 only termId is bound as a parameter, and the class or
        /// teacher id is placed into the SQL text as an integer.
        /// </summary>
        public DataTable GetScheduleBy(int termId,int classId, int teacherId, int partId, int subjectId, string weekDay, int type,bool isShowTemporary)
        {
            Parameters _parameters = new Parameters();
            _parameters.AddInParameter("@TermId", DbType.Int32, termId);
            string TSql = string.Empty;
            switch (type)
            {
                case 1:
                    TSql = "SELECT * FROM PE_SS_Schedule WHERE TermId = @TermId AND ClassId =" + classId;
                    break;
                case 2:
                    TSql = "SELECT * FROM PE_SS_Schedule WHERE TermId = @TermId AND TeacherID =" + teacherId;
                    break;
                case 3:
                    // Bound in every case-3 branch, even when the chosen SQL does not reference
                    // @WeekDay.
                    _parameters.AddInParameter("@WeekDay", DbType.String, weekDay);
                    // In case 3, the weekday literal 全部星期 and a zero partId or subjectId each mean
                    // "no filter on that column". For example, 全部星期 with partId 0 and subjectId 5
                    // takes the branch that selects the term's rows for subject 5 on any day and
                    // in any part.
                    if (weekDay != "全部星期" && partId !=0 && subjectId != 0)
                    {
                        TSql = "SELECT * FROM PE_SS_Schedule WHERE TermID=" + termId + " AND Weekday = @WeekDay " + "AND PartID=" + partId +"AND SubjectId="+subjectId;
                    }
                    else if (weekDay == "全部星期" && partId != 0 && subjectId != 0)
                    {
                        TSql = "SELECT * FROM PE_SS_Schedule WHERE TermID=" + termId + "AND PartID=" + partId + "AND SubjectId=" + subjectId;
                    }
                    else if (weekDay == "全部星期" && partId == 0 && subjectId != 0)
                    {
                        TSql = "SELECT * FROM PE_SS_Schedule WHERE TermID=" + termId + " AND SubjectId=" + subjectId;
                    }
                    else if (weekDay == "全部星期" && partId != 0 && subjectId == 0)
                    {
                        TSql = "SELECT * FROM PE_SS_Schedule WHERE TermID=" + termId + " AND PartID=" + partId;
                    }
                    else if (weekDay != "全部星期" && partId == 0 && subjectId == 0)
                    {
                        TSql = "SELECT * FROM PE_SS_Schedule WHERE TermID=" + termId + " AND Weekday = @WeekDay";
                    }
                    else if (weekDay != "全部星期" && partId != 0 && subjectId == 0)
                    {
                        TSql = "SELECT * FROM PE_SS_Schedule WHERE TermID=" + termId + " AND Weekday = @WeekDay " + "AND PartID=" + partId;
                    }
                    else if (weekDay != "全部星期" && partId == 0 && subjectId != 0)
                    {
                        TSql = "SELECT * FROM PE_SS_Schedule WHERE TermID=" + termId + " AND Weekday = @WeekDay " + "AND SubjectId=" + subjectId;
                    }
                    else
                    {
                        // This branch runs when none of the earlier combinations match. One such
                        // case is weekday 全部星期 with both ids zero, which returns the whole term.
                        TSql = "SELECT * FROM PE_SS_Schedule WHERE TermID=" + termId;
                    }
                    break;
                // Here termId is ignored even though @TermId is bound, and all schedule rows are
                // returned.
                default:
                    TSql = "SELECT * FROM PE_SS_Schedule";
                    break;
            }
            // The column schema is declared before the query runs, so an empty result still
            // returns a table that has these columns.
            DataTable dt = new DataTable();
            dt.Columns.Add("ScheduleId", typeof(int));
            dt.Columns.Add("ClassId", typeof(int));
            dt.Columns.Add("Weekday", typeof(string));
            dt.Columns.Add("PartID", typeof(int));
            dt.Columns.Add("SubjectID", typeof(int));
            dt.Columns.Add("TeacherID", typeof(int));
            dt.Columns.Add("TermId", typeof(int));
            dt.Columns.Add("Remark", typeof(string));
            // IsShowTemporary is not a database column. Every row gets the caller's
            // isShowTemporary flag, so the flag travels with the data to whoever consumes the
            // table.
            dt.Columns.Add("IsShowTemporary", typeof(bool));
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(TSql, _parameters))
            {
                while (rdr.Read())
                {
                    DataRow drow = dt.NewRow();
                    drow["ScheduleId"] = rdr.GetInt32("ScheduleId");
                    drow["ClassId"] = rdr.GetInt32("ClassId");
                    drow["Weekday"] = rdr.GetString("Weekday");
                    drow["PartID"] = rdr.GetInt32("PartID");
                    drow["SubjectID"] = rdr.GetInt32("SubjectID");
                    drow["TeacherID"] = rdr.GetInt32("TeacherID");
                    drow["TermId"] = rdr.GetInt32("TermId");
                    drow["Remark"] = rdr.GetString("Remark");
                    drow["IsShowTemporary"] = isShowTemporary;
                    dt.Rows.Add(drow);
                }
            }
            return dt;
        }
        #endregion
        #region 通过条件返回某个临时课表
        /// <summary>
        /// Selects temporary entries of the given term, narrowed further by the date condition in
        /// the query, and copies them into a DataTable.
        /// </summary>
        public DataTable GetTemporaryScheduleBy(int termId)
        {
            Parameters _parameters = new Parameters();
            _parameters.AddInParameter("@TermId", DbType.Int32, termId);
            string TSql = string.Empty;
            TSql = "SELECT * FROM PE_SS_TemporarySchedule WHERE TermId=@TermId AND (CONVERT(varchar(10), getdate(), 120) >= BeginTime AND CONVERT(varchar(10), getdate(), 120) < = EndTime)";
            // This table has no BeginTime, EndTime or IsShowTemporary columns, so only the eight
            // fields below are copied from each row.
            DataTable dt = new DataTable();
            dt.Columns.Add("TemporaryScheduleID", typeof(int));
            dt.Columns.Add("ClassId", typeof(int));
            dt.Columns.Add("Weekday", typeof(string));
            dt.Columns.Add("PartID", typeof(int));
            dt.Columns.Add("SubjectID", typeof(int));
            dt.Columns.Add("TeacherID", typeof(int));
            dt.Columns.Add("TermId", typeof(int));
            dt.Columns.Add("Remark", typeof(string));
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(TSql, _parameters))
            {
                while (rdr.Read())
                {
                    DataRow drow = dt.NewRow();
                    drow["TemporaryScheduleID"] = rdr.GetInt32("TemporaryScheduleID");
                    drow["ClassId"] = rdr.GetInt32("ClassId");
                    drow["Weekday"] = rdr.GetString("Weekday");
                    drow["PartID"] = rdr.GetInt32("PartID");
                    drow["SubjectID"] = rdr.GetInt32("SubjectID");
                    drow["TeacherID"] = rdr.GetInt32("TeacherID");
                    drow["TermId"] = rdr.GetInt32("TermId");
                    drow["Remark"] = rdr.GetString("Remark");
                    dt.Rows.Add(drow);
                }
            }
            return dt;
        }
        #endregion
        #region 判断指定班级的课表是否存在
        /// <summary>
        /// Reports whether the class has any timetable rows in the term. DBHelper.ExistsSql
        /// evaluates the COUNT(*) query.
        /// </summary>
        public bool IsExists(int classId, int termId)
        {
            Parameters _parameters = new Parameters();
            _parameters.AddInParameter("@ClassId", DbType.Int32, classId);
            _parameters.AddInParameter("@TermId", DbType.Int32, termId);
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_SS_Schedule WHERE ClassId = @ClassId AND TermId=@TermId",_parameters);
        }
        #endregion
        #region 获取指定条件课表的id
        /// <summary>
        /// Looks up a single slot by class, weekday, part and term. The result is 0 when nothing
        /// matches.
        /// </summary>
        public int GetScheduleIdBy(int classId, string weekDay, int partId,int termId)
        {
            int returnId = 0;
            Parameters _parameters = new Parameters();
            _parameters.AddInParameter("@ClassId", DbType.Int32, classId);
            _parameters.AddInParameter("@WeekDay", DbType.String, weekDay);
            _parameters.AddInParameter("@PartId", DbType.Int32, partId);
            _parameters.AddInParameter("@TermId", DbType.Int32, termId);
            const string TSql = "SELECT ScheduleId FROM PE_SS_Schedule WHERE ClassId = @ClassId AND WeekDay = @WeekDay AND PartId = @PartId AND TermId = @TermId ";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(TSql,_parameters))
            {
                // If several rows match, each Read overwrites returnId, so the last row read wins.
                while (rdr.Read())
                {
                    returnId = rdr.GetInt32("ScheduleId");
                }
            }
            return returnId;
        }
        #endregion
        #endregion 扩展
    }
}
