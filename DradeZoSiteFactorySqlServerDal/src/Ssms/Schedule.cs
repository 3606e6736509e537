/*
 * Reads and writes regular class timetable rows (PE_SS_Schedule) and date-bounded temporary
 * timetable entries (PE_SS_TemporarySchedule), mapping them to ScheduleInfo and
 * TemporaryScheduleInfo. Writes go through DBHelper, either to stored procedures fed by
 * GetParameters or as inline parameterized SQL. Reads use DBHelper readers or the generic paging
 * procedure PR_Common_GetList through Enterprise Library's DatabaseFactory. New ids are worked out
 * in code as the current maximum id plus one, so Add relies on GetMaxId. ScheduleFromrdr and
 * TemporaryScheduleFromrdr are the row-to-entity mappers shared by the single-row and list reads,
 * and m_TotalOfSchedule, the only instance state, is overwritten by every GetList call.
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
    /// 学校作息安排
    /// </summary>
    public class Schedule : ISchedule
    {
        /// <summary>
        /// 获取总Schedule
        /// </summary>
        private int m_TotalOfSchedule;

        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="scheduleInfo">实体类</param>
        /// <returns></returns>
        public bool Add(ScheduleInfo scheduleInfo)
        {
            var parameters = new Parameters();
            // The new id is the table's current maximum plus one; if the largest ScheduleId is 41,
            // the new row gets 42.
            int maxId = GetMaxId() + 1;

            // The id is written back into the caller's entity so the caller can see it after the
            // call, and so GetParameters sends it as @ScheduleId.
            scheduleInfo.ScheduleId = maxId;

            parameters.AddInParameter("@ScheduleId", DbType.Int32, scheduleInfo.ScheduleId);
            // The procedure receives the full set built by GetParameters, including the id
            // assigned just above, and the method returns DBHelper's result unchanged.
            return DBHelper.ExecuteProc("PR_Ssms_Schedule_Add", GetParameters(scheduleInfo));
        }

        /// <summary>
        /// 新增临时安排
        /// </summary>
        /// <param name="temporaryScheduleInfo">临时安排实体类</param>
        /// <returns></returns>
        public bool AddTemporary(TemporaryScheduleInfo temporaryScheduleInfo)
        {
            Parameters parameters = new Parameters();

            // Temporary entries use the same max-plus-one scheme, on their own table and id
            // column, and the id is stored back on the caller's entity.
            temporaryScheduleInfo.TemporaryScheduleID = DBHelper.GetMaxId("PE_SS_TemporarySchedule", "TemporaryScheduleID") + 1;

            // Each parameter below corresponds to a column in the INSERT column list; BeginTime
            // and EndTime bound the period during which the entry replaces the regular timetable
            // slot.
            parameters.AddInParameter("@TemporaryScheduleID", DbType.Int32, temporaryScheduleInfo.TemporaryScheduleID);
            parameters.AddInParameter("@ClassId", DbType.Int32, temporaryScheduleInfo.ClassId);
            parameters.AddInParameter("@Weekday", DbType.String, temporaryScheduleInfo.Weekday);
            parameters.AddInParameter("@PartID", DbType.Int32, temporaryScheduleInfo.PartID);
            parameters.AddInParameter("SubjectID", DbType.Int32, temporaryScheduleInfo.SubjectID);
            parameters.AddInParameter("@TeacherID", DbType.Int32, temporaryScheduleInfo.TeacherID);
            parameters.AddInParameter("@TermId", DbType.Int32, temporaryScheduleInfo.TermId);
            parameters.AddInParameter("@Remark", DbType.String, temporaryScheduleInfo.Remark);
            parameters.AddInParameter("@BeginTime", DbType.DateTime, temporaryScheduleInfo.BeginTime);
            parameters.AddInParameter("@EndTime", DbType.DateTime, temporaryScheduleInfo.EndTime);

            return DBHelper.ExecuteSql(@"INSERT INTO [PE_SS_TemporarySchedule](TemporaryScheduleID, ClassId, Weekday, PartID, SubjectID, TeacherID, TermId, Remark, BeginTime, EndTime)
                                         VALUES (@TemporaryScheduleID, @ClassId, @Weekday, @PartID, @SubjectID, @TeacherID, @TermId, @Remark, @BeginTime, @EndTime)", parameters);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="scheduleInfo">实体类</param>
        /// <returns></returns>
        public bool Update(ScheduleInfo scheduleInfo)
        {
            return DBHelper.ExecuteProc("PR_Ssms_Schedule_Update",  GetParameters(scheduleInfo));
        }

        /// <summary>
        /// 更新临时安排
        /// </summary>
        /// <param name="temporaryScheduleInfo">临时安排实体类</param>
        /// <returns>是否更新成功</returns>
        public bool UpateTemporary(TemporaryScheduleInfo temporaryScheduleInfo)
        {
            Parameters parameters = new Parameters();

            // Only the slot (weekday, part), subject, teacher and date range are changed; ClassId,
            // TermId and Remark keep their stored values, so these are not sent.
            parameters.AddInParameter("@TemporaryScheduleID", DbType.Int32, temporaryScheduleInfo.TemporaryScheduleID);
            parameters.AddInParameter("@Weekday", DbType.String, temporaryScheduleInfo.Weekday);
            parameters.AddInParameter("@PartID", DbType.Int32, temporaryScheduleInfo.PartID);
            parameters.AddInParameter("SubjectID", DbType.Int32, temporaryScheduleInfo.SubjectID);
            parameters.AddInParameter("@TeacherID", DbType.Int32, temporaryScheduleInfo.TeacherID);
            parameters.AddInParameter("@BeginTime", DbType.DateTime, temporaryScheduleInfo.BeginTime);
            parameters.AddInParameter("@EndTime", DbType.DateTime, temporaryScheduleInfo.EndTime);

            return DBHelper.ExecuteSql(@"UPDATE [PE_SS_TemporarySchedule] SET Weekday = @Weekday, PartID = @PartID, SubjectID = @SubjectID, TeacherID = @TeacherID, BeginTime = @BeginTime, EndTime = @EndTime
                                         WHERE TemporaryScheduleID = @TemporaryScheduleID", parameters);
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="scheduleId">ID</param>
        /// <returns></returns>
        public bool Delete(int scheduleId)
        {
            // Removes a single regular timetable row by its id; the result is whatever
            // DBHelper.ExecuteSql returns.
            var parameters = new Parameters();
            parameters.AddInParameter("@ScheduleId", DbType.Int32, scheduleId);
            return DBHelper.ExecuteSql("DELETE FROM PE_SS_Schedule WHERE ScheduleId = @ScheduleId", parameters);
        }

        /// <summary>
        /// 删除临时安排
        /// </summary>
        /// <param name="temporaryScheduleID">ID</param>
        /// <returns></returns>
        public bool DeleteTemporary(int temporaryScheduleID)
        {
            var parameters = new Parameters();
            parameters.AddInParameter("@TemporaryScheduleID", DbType.Int32, temporaryScheduleID);
            return DBHelper.ExecuteSql("DELETE FROM PE_SS_TemporarySchedule WHERE TemporaryScheduleID = @TemporaryScheduleID", parameters);
        }

        /// <summary>
        /// Batch overload: arrayId is passed through DBHelper.ToValidId and the result is placed
        /// inside IN(...), so several temporary entries go in one statement.
        /// </summary>
        public bool DeleteTemporary(string arrayId)
        {
            return DBHelper.ExecuteSql(@"DELETE FROM PE_SS_TemporarySchedule WHERE TemporaryScheduleID IN(" + DBHelper.ToValidId(arrayId) + ")");
        }

        /// <summary>
        /// 得到实体
        /// </summary>
        /// <param name="classId">班级Id</param>
        /// <param name="termId">学期Id</param>
        /// <returns></returns>
        public ScheduleInfo GetScheduleById(int classId, int termId)
        {
            // Both paths replace this default: a match is mapped from the reader, and no match
            // returns ScheduleInfo(true) rather than null, so callers always get an object back.
            var schedule = new ScheduleInfo();
            var parameters = new Parameters();
            parameters.AddInParameter("@ClassId", DbType.Int32, classId);
            parameters.AddInParameter("@TermId", DbType.Int32, termId);
            using (var rdr = DBHelper.ExecuteReaderSql("select * from PE_SS_Schedule where ClassId = @ClassId AND TermId = @TermId", parameters))
            {
                // Only the first row is read, even if several rows share the same class and term.
                if (rdr.Read())
                {
                    schedule = ScheduleFromrdr(rdr);
                }
                else
                {return new ScheduleInfo(true);}
            }
            return schedule;
        }
		
        /// <summary>
        /// 获取临时安排实体
        /// </summary>
        /// <param name="temporaryScheduleId">临时安排表的id</param>
        /// <returns></returns>
        public TemporaryScheduleInfo GetTemporaryScheduleById(int temporaryScheduleId)
        {
            // Unlike GetScheduleById, a missing row yields null here, so callers must check for
            // null.
            TemporaryScheduleInfo temporarySchedule = new TemporaryScheduleInfo();

            using (var rdr = DBHelper.ExecuteReaderSql("select * from PE_SS_TemporarySchedule where TemporaryScheduleId=@ItemId", new Parameters("@ItemId", DbType.Int32, temporaryScheduleId)))
            {
                if (rdr.Read())
                {
                    temporarySchedule = TemporaryScheduleFromrdr(rdr);
                }
                else
                {
                    temporarySchedule = null;
                }
            } 
            return temporarySchedule;
        }

        /// <summary>
        /// 返回临时安排分页列表
        /// </summary>
        /// <param name="startRowIndexId"></param>
        /// <param name="maxNumberRows"></param>
        /// <param name="schoolId"></param>
        /// <param name="gradeId"></param>
        /// <param name="classId"></param>
        /// <param name="weekDay"></param>
        /// <param name="partId"></param>
        /// <param name="termId"></param>
        /// <param name="beginDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public IList<TemporaryScheduleInfo> GetTemporaryScheduleListBy(int startRowIndexId, int maxNumberRows, int schoolId, int gradeId, int classId, string weekDay, int partId, int termId, string beginDate, string endDate)
        {
            // The filter starts with "1=1" so each later clause can be appended without checking
            // whether a clause came before it; -1 marks an id that was not selected and a null
            // weekDay marks no weekday.
            System.Text.StringBuilder filter = new System.Text.StringBuilder("1=1");
            //如果学校Id不为空
            if (schoolId != -1 && gradeId == -1 && classId == -1 && partId == -1 && weekDay == null)
            {
                // School scope is reached indirectly: classes whose grade belongs to the school,
                // through the StudentClass and Grade tables.
                filter = filter.Append("AND TermId = " + termId + " AND ClassId  IN (SELECT ClassId FROM PE_SS_StudentClass WHERE GradeId IN (SELECT GradeId FROM PE_SS_Grade WHERE SchoolId = " + schoolId + "))");
            }
            //如果年级id不为空
            if (schoolId != -1 && gradeId != -1 && classId == -1 && partId == -1 && weekDay == null)
            {
                filter = filter.Append("AND TermId = " + termId + " AND ClassId IN (SELECT ClassId FROM PE_SS_StudentClass WHERE GradeId = " + gradeId + ")");
            }
            //如果班级id不为空
            if (schoolId != -1 && gradeId != -1 && classId != -1 && partId == -1 && weekDay == null)
            {
                filter = filter.Append("AND TermId = " + termId + " AND ClassId = " + classId);
            }
            //如果星期和加课节数id不为空
            if (schoolId != -1 && gradeId != -1 && classId != -1 && partId != -1 && weekDay != null)
            {
                // Single quotes in weekDay are doubled before it goes into the string literal, so
                // a quote cannot end the literal early.
                filter = filter.Append("AND TermId = " + termId + " AND WeekDay= '" + weekDay.Replace("'", "''") + "' AND PartID= " + partId + " AND ClassId = " + classId);
            }

            // Date clauses are independent of the id clauses above; when both dates are empty, no
            // date restriction is added.
            if (string.IsNullOrEmpty(beginDate))
            {
                // With only an end date, entries must end before the day after it, so an end date
                // of day D keeps entries with EndTime < D+1, including those ending any time on D
                // itself.
                if (!string.IsNullOrEmpty(endDate))
                {
                    //结束日期不会小于EndTime
                    filter.Append(" AND EndTime <'" + Framework.Common.DataConverter.CDate(endDate).AddDays(1).ToShortDateString() + "'");
                }
            }
            else
            {
                // With only a begin date, entries must start on or after it. With both dates, an
                // entry matches if the begin date falls inside it, if the day after the end date
                // falls inside it, or if it lies wholly within begin to end+1. Dates are inserted
                // as literals in the current culture's short date format, so SQL Server must be
                // able to parse that format.
                if (string.IsNullOrEmpty(endDate))
                {
                    //开始日期不会大于BeginTime
                    filter.Append(" AND BeginTime >='" + Framework.Common.DataConverter.CDate(beginDate).ToShortDateString() + "'");
                }
                else
                {
                    //满足要求的时间：(时间范围在已排资料的时间段内)+(临时安排结束时间在需要修改的时间段之内)+(临时安排的开始时间和结束时间在要排的时间段之内)
                    filter.Append(" AND (('" + Framework.Common.DataConverter.CDate(beginDate).ToShortDateString() + "' BETWEEN BeginTime AND EndTime) OR ('" + Framework.Common.DataConverter.CDate(endDate).AddDays(1).ToShortDateString() + "' BETWEEN BeginTime AND EndTime) OR (BeginTime >= '" + Framework.Common.DataConverter.CDate(beginDate).ToShortDateString() + "' AND EndTime <= '" + Framework.Common.DataConverter.CDate(endDate).AddDays(1).ToShortDateString() + "'))");
                }
            }

            // Uses the default database configured for Enterprise Library rather than DBHelper,
            // because the paging procedure is called directly.
            var db = DatabaseFactory.CreateDatabase();
            var artileList = new List<TemporaryScheduleInfo>();
            // 获取通用数据集
            var dbStoreProc = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbStoreProc, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbStoreProc, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbStoreProc, "@SortColumn", DbType.String, "TemporaryScheduleId");
            db.AddInParameter(dbStoreProc, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbStoreProc, "@Sorts", DbType.String, "ASC");
            db.AddInParameter(dbStoreProc, "@TableName", DbType.String, "PE_SS_TemporarySchedule");
            db.AddOutParameter(dbStoreProc, "@Total", DbType.Int32, 0);
            db.AddInParameter(dbStoreProc, "Filter", DbType.String, filter.ToString());
            // The reader is wrapped in NullableDataReader so TemporaryScheduleFromrdr can read
            // columns by name; the using block closes the connection's reader once the page is
            // consumed.
            using (var rdr = new NullableDataReader(db.ExecuteReader(dbStoreProc)))
            {
                while (rdr.Read())
                {
                    artileList.Add(TemporaryScheduleFromrdr(rdr));
                }
            }
            // An empty list is returned when no row matches the filter.
            return artileList;
        }

        /// <summary>
        /// 得到实体
        /// </summary>
        /// <param name="startRowIndexId"> </param>
        /// <param name="maxNumberRows"> </param>
        /// <returns></returns>
        public IList<ScheduleInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            // Same paging procedure as the temporary list, but with an empty filter, so the whole
            // regular table is paged in ascending ScheduleId order.
            var db = DatabaseFactory.CreateDatabase();
            IList<ScheduleInfo> artileList = new List<ScheduleInfo>();
            // 获取通用数据集
            DbCommand dbStoreProc = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbStoreProc, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbStoreProc, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbStoreProc, "@SortColumn", DbType.String, "ScheduleId");
            db.AddInParameter(dbStoreProc, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbStoreProc, "@Sorts", DbType.String, "ASC");
            db.AddInParameter(dbStoreProc, "@TableName", DbType.String, "PE_SS_Schedule");
            db.AddOutParameter(dbStoreProc, "@Total", DbType.Int32, 0);
            db.AddInParameter(dbStoreProc, "Filter", DbType.String, "");
            using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbStoreProc)))
            {
                while (rdr.Read())
                {
                    artileList.Add(ScheduleFromrdr(rdr));
                }
            }
            // The output parameter is read only after the reader's using block has closed it,
            // since ADO.NET fills output parameters once the reader is closed; the cast assumes
            // the procedure set @Total.
            m_TotalOfSchedule = (int)db.GetParameterValue(dbStoreProc, "@Total");
            return artileList;
        }

        /// <summary>
        /// 参数集合
        /// </summary>
        /// <param name="scheduleInfo">实体类</param>
        /// <returns></returns>
        private static Parameters GetParameters(ScheduleInfo scheduleInfo)
        {
            // Shared by Add and Update so both procedures get the same eight parameters; no date
            // range is sent, matching ScheduleFromrdr, which reads none.
            var parameters = new Parameters();

            parameters.AddInParameter("@ScheduleId", DbType.Int32, scheduleInfo.ScheduleId);
            parameters.AddInParameter("@ClassId", DbType.Int32, scheduleInfo.ClassId);
            parameters.AddInParameter("@Weekday", DbType.String, scheduleInfo.Weekday);
            parameters.AddInParameter("@PartID", DbType.Int32, scheduleInfo.PartID);
            parameters.AddInParameter("SubjectID", DbType.Int32, scheduleInfo.SubjectID);
            parameters.AddInParameter("@TeacherID", DbType.Int32, scheduleInfo.TeacherID);
            parameters.AddInParameter("@TermId", DbType.Int32, scheduleInfo.TermId);
            parameters.AddInParameter("@Remark", DbType.String, scheduleInfo.Remark);

            return parameters;
        }

        /// <summary>
        /// 页面实体
        /// </summary>
        /// <param name="rdr">参数</param>
        /// <returns></returns>
        private static ScheduleInfo ScheduleFromrdr(NullableDataReader rdr)
        {
            // Columns are read by name, so a SELECT feeding this mapper must return every column
            // listed here.
            return new ScheduleInfo
            {
                ScheduleId = rdr.GetInt32("ScheduleId"),
                ClassId = rdr.GetInt32("ClassId"),
                Weekday = rdr.GetString("Weekday"),
                PartID = rdr.GetInt32("PartID"),
                SubjectID = rdr.GetInt32("SubjectID"),
                TeacherID = rdr.GetInt32("TeacherID"),
                TermId = rdr.GetInt32("TermId"),
                Remark = rdr.GetString("Remark"),


            };
        }

        /// <summary>
        /// 临时安排实体
        /// </summary>
        /// <param name="rdr">参数</param>
        /// <returns></returns>
        private static TemporaryScheduleInfo TemporaryScheduleFromrdr(NullableDataReader rdr)
        {
            // Same mapping as ScheduleFromrdr plus the BeginTime and EndTime range that only
            // temporary entries carry.
            return new TemporaryScheduleInfo
            {
                TemporaryScheduleID = rdr.GetInt32("TemporaryScheduleID"),
                ClassId = rdr.GetInt32("ClassId"),
                Weekday = rdr.GetString("Weekday"),
                PartID = rdr.GetInt32("PartID"),
                SubjectID = rdr.GetInt32("SubjectID"),
                TeacherID = rdr.GetInt32("TeacherID"),
                TermId = rdr.GetInt32("TermId"),
                Remark = rdr.GetString("Remark"),
                BeginTime = rdr.GetDateTime("BeginTime"),
                EndTime = rdr.GetDateTime("EndTime")
                
            };
        }

        /// <summary>
        /// 得到最大ID
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // Returns the largest ScheduleId as reported by DBHelper; Add adds one to it to make
            // the next id.
            return DBHelper.GetMaxId("PE_SS_Schedule", "ScheduleId");
        }


        /// <summary>
        /// 根据各项条件获取学校作息安排
        /// </summary>
        /// <param name="termId">学期Id</param>
        /// <param name="classId">班级Id</param>
        /// <param name="teacherId">教师Id</param>
        /// <param name="partId">加课节数Id</param>
        /// <param name="subjectId">科目Id</param>
        /// <param name="weekDay">星期</param>
        /// <param name="type">课表查询类型(班级查询为1,教师查询为2)</param>
        /// <param name="isShowTemporary">是否显示临时课表</param>
        /// <returns></returns>
        public DataTable GetScheduleBy(int termId, int classId, int teacherId, int partId, int subjectId, string weekDay, int type, bool isShowTemporary)
        {
            var parameters = new Parameters();
            parameters.AddInParameter("@TermId", DbType.Int32, termId);
            // A null weekDay is sent as an empty string so the parameter always carries a value.
            parameters.AddInParameter("@WeekDay", DbType.String, weekDay ?? string.Empty);

            // type selects the query: 1 by class, 2 by teacher, 3 by a mix of weekday, part and
            // subject, and any other value returns every row of every term.
            var selectSql = string.Empty;

            #region 获取查询的sql语句

            //根据班级查询课表
            switch (type)
            {
                //班级
                case 1:
                    selectSql = "SELECT * FROM PE_SS_Schedule WHERE TermId = @TermId AND ClassId =" + classId;
                    break;
                //老师
                case 2:
                    selectSql = "SELECT * FROM PE_SS_Schedule WHERE TermId = @TermId AND TeacherID =" + teacherId;
                    break;
                // In case 3, "全部星期" means all weekdays and 0 means no part or no subject was
                // chosen; a null weekDay does not equal the sentinel, so it is treated as a
                // specific weekday and matched against the empty string. For example, weekDay
                // "星期一" with partId 0 and subjectId 5 falls to the branch filtering on term,
                // weekday and subject.
                case 3:
                    //星期一、第1节、数学
                    if (weekDay != "全部星期" && partId != 0 && subjectId != 0)
                    {
                        selectSql = "SELECT * FROM PE_SS_Schedule WHERE TermID=" + termId + " AND Weekday = @WeekDay AND PartID=" + partId + "AND SubjectId=" + subjectId;
                    }
                    //全部、第1节、数学
                    else if (weekDay == "全部星期" && partId != 0 && subjectId != 0)
                    {
                        selectSql = "SELECT * FROM PE_SS_Schedule WHERE TermID=" + termId + "AND PartID=" + partId + "AND SubjectId=" + subjectId;
                    }
                    //全部、不选加课节数、数学
                    else if (weekDay == "全部星期" && partId == 0 && subjectId != 0)
                    {
                        selectSql = "SELECT * FROM PE_SS_Schedule WHERE TermID=" + termId + " AND SubjectId=" + subjectId;
                    }
                    //全部、第一节、不选科目
                    else if (weekDay == "全部星期" && partId != 0 && subjectId == 0)
                    {
                        selectSql = "SELECT * FROM PE_SS_Schedule WHERE TermID=" + termId + " AND PartID=" + partId;
                    }
                    //星期一、不选加课节数、不选科目
                    else if (weekDay != "全部星期" && partId == 0 && subjectId == 0)
                    {
                        selectSql = "SELECT * FROM PE_SS_Schedule WHERE TermID=" + termId + " AND Weekday = @WeekDay";
                    }
                    //星期一、第一节、不选科目
                    else if (weekDay != "全部星期" && partId != 0 && subjectId == 0)
                    {
                        selectSql = "SELECT * FROM PE_SS_Schedule WHERE TermID=" + termId + " AND Weekday = @WeekDay AND PartID=" + partId;
                    }
                    //星期一、不选加课节数、语文
                    else if (weekDay != "全部星期" && partId == 0 && subjectId != 0)
                    {
                        selectSql = "SELECT * FROM PE_SS_Schedule WHERE TermID=" + termId + " AND Weekday = @WeekDay AND SubjectId=" + subjectId;
                    }
                    else
                    {
                        // Reached only when weekDay is the all-weekdays sentinel and both partId
                        // and subjectId are 0, giving the whole term's timetable.
                        selectSql = "SELECT * FROM PE_SS_Schedule WHERE TermID=" + termId;
                    }
                    break;
                default:
                    selectSql = "SELECT * FROM PE_SS_Schedule";
                    break;
            }

            #endregion

            // The table is built by hand with a fixed column set instead of being loaded from the
            // reader, so only these columns reach the caller.
            var datatable = new DataTable();
            datatable.Columns.Add("ScheduleId", typeof(int));
            datatable.Columns.Add("ClassId", typeof(int));
            datatable.Columns.Add("Weekday", typeof(string));
            datatable.Columns.Add("PartID", typeof(int));
            datatable.Columns.Add("SubjectID", typeof(int));
            datatable.Columns.Add("TeacherID", typeof(int));
            datatable.Columns.Add("TermId", typeof(int));
            datatable.Columns.Add("Remark", typeof(string));
            // IsShowTemporary is not a database column; the caller's flag is stamped on every row
            // so a bound view can read it row by row.
            datatable.Columns.Add("IsShowTemporary", typeof(bool));
            // @TermId and @WeekDay are always supplied, even when the chosen SQL text uses neither
            // of them or builds the term into the text instead.
            using (NullableDataReader dr = DBHelper.ExecuteReaderSql(selectSql, parameters))
            {
                while (dr.Read())
                {
                    DataRow row = datatable.NewRow();
                    row["ScheduleId"] = dr.GetInt32("ScheduleId");
                    row["ClassId"] = dr.GetInt32("ClassId");
                    row["Weekday"] = dr.GetString("Weekday");
                    row["PartID"] = dr.GetInt32("PartID");
                    row["SubjectID"] = dr.GetInt32("SubjectID");
                    row["TeacherID"] = dr.GetInt32("TeacherID");
                    row["TermId"] = dr.GetInt32("TermId");
                    row["Remark"] = dr.GetString("Remark");
                    row["IsShowTemporary"] = isShowTemporary;
                    datatable.Rows.Add(row);
                }
            }
            return datatable;
        }

        /// <summary>
        /// 根据查询条件获取临时安排列表
        /// </summary>
        /// <param name="termId">学期Id</param>
        /// <returns></returns>
        public DataTable GetTemporaryScheduleBy(int termId)
        {
            var parameters = new Parameters();
            // Only the term is a parameter; the date restriction is worked out on the server from
            // the current date.
            parameters.AddInParameter("@TermId", DbType.Int32, termId);

            // The result table leaves out BeginTime and EndTime, since every returned entry is
            // already active today.
            var datatable = new DataTable();
            datatable.Columns.Add("TemporaryScheduleID", typeof(int));
            datatable.Columns.Add("ClassId", typeof(int));
            datatable.Columns.Add("Weekday", typeof(string));
            datatable.Columns.Add("PartID", typeof(int));
            datatable.Columns.Add("SubjectID", typeof(int));
            datatable.Columns.Add("TeacherID", typeof(int));
            datatable.Columns.Add("TermId", typeof(int));
            datatable.Columns.Add("Remark", typeof(string));

            // CONVERT with style 120 into varchar(10) keeps just the yyyy-mm-dd part of getdate(),
            // so an entry counts when today's date lies between BeginTime and EndTime, ends
            // included.
            using (var dr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_SS_TemporarySchedule WHERE TermId=@TermId AND (CONVERT(varchar(10), getdate(), 120) >= BeginTime AND CONVERT(varchar(10), getdate(), 120) < = EndTime)", parameters))
            {
                while (dr.Read())
                {
                    var row = datatable.NewRow();
                    row["TemporaryScheduleID"] = dr.GetInt32("TemporaryScheduleID");
                    row["ClassId"] = dr.GetInt32("ClassId");
                    row["Weekday"] = dr.GetString("Weekday");
                    row["PartID"] = dr.GetInt32("PartID");
                    row["SubjectID"] = dr.GetInt32("SubjectID");
                    row["TeacherID"] = dr.GetInt32("TeacherID");
                    row["TermId"] = dr.GetInt32("TermId");
                    row["Remark"] = dr.GetString("Remark");
                    datatable.Rows.Add(row);
                }
            }
            return datatable;
        }

        /// <summary>
        /// 是否存在ClassId
        /// </summary>
        /// <param name="classId">班级Id</param>
        /// <param name="termId">学期Id</param>
        /// <returns></returns>
        public bool IsExists(int classId, int termId)
        {
            // True when the class already has any regular timetable row in the term; the COUNT(*)
            // result is interpreted by DBHelper.ExistsSql.
            var parameters = new Parameters();
            parameters.AddInParameter("@ClassId", DbType.Int32, classId);
            parameters.AddInParameter("@TermId", DbType.Int32, termId);
            return DBHelper.ExistsSql(@"SELECT COUNT(*) FROM PE_SS_Schedule WHERE ClassId = @ClassId AND TermId=@TermId", parameters);
        }

        /// <summary>
        /// 根据相关信息查询相应的ScheduleId
        /// </summary>
        /// <param name="classId">班级Id</param>
        /// <param name="weekDay">星期</param>
        /// <param name="partId">加课节数</param>
        /// <param name="termId">学期Id</param>
        /// <returns></returns>
        public int GetScheduleIdBy(int classId, string weekDay, int partId, int termId)
        {
            // Stays 0 when no row matches; if several rows match, the loop keeps the last
            // ScheduleId read.
            int result = 0;
            var parameters = new Parameters();
            parameters.AddInParameter("@ClassId", DbType.Int32, classId);
            parameters.AddInParameter("@WeekDay", DbType.String, weekDay);
            parameters.AddInParameter("@PartId", DbType.Int32, partId);
            parameters.AddInParameter("@TermId", DbType.Int32, termId);
            using (var rdr = DBHelper.ExecuteReaderSql(@"SELECT ScheduleId FROM PE_SS_Schedule WHERE ClassId = @ClassId AND WeekDay = @WeekDay AND PartId = @PartId AND TermId = @TermId ", parameters))
            {
                while (rdr.Read())
                {
                    result = rdr.GetInt32("ScheduleId");
                }
            }
            return result;
        }

        /// <summary>
        /// 根据班级Id，加课节数，开始时间和结束时间，班级，时间查询相应班级是否安排了正常课程或其他次级课程或者时间冲突
        /// </summary>
        /// <param name="classId">班级Id</param>
        /// <param name="weekDay">星期</param>
        /// <param name="partId">加课节数Id</param>
        /// <param name="termId">学期Id</param>
        /// <param name="beginTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <returns></returns>
        public bool IsTimeConflict(int classId, string weekDay, int partId, int termId, DateTime beginTime, DateTime endTime)
        {
            // Checks only temporary entries that share the same class, weekday, part and term as
            // the new one.
            var parameters = new Parameters();
            parameters.AddInParameter("@ClassId", DbType.Int32, classId);
            parameters.AddInParameter("@WeekDay", DbType.String, weekDay);
            parameters.AddInParameter("@PartId", DbType.Int32, partId);
            parameters.AddInParameter("@TermId", DbType.Int32, termId);
            parameters.AddInParameter("@BeginTime", DbType.DateTime, beginTime);
            parameters.AddInParameter("@EndTime", DbType.DateTime, endTime);

            // Two ranges overlap when the new begin or end falls inside an existing entry, or when
            // an existing entry lies wholly within the new range. For example, with an existing
            // entry spanning days 10 to 20, a new entry spanning 15 to 25 matches the first test,
            // and one spanning 5 to 25 matches the third. Unlike the list filter, the end is not
            // shifted by a day here.
            return DBHelper.ExistsSql(@"SELECT COUNT(*) FROM PE_SS_TemporarySchedule WHERE ClassId = @ClassId And WeekDay = @WeekDay AND PartId=@PartId AND TermId=@TermId AND ((@BeginTime BETWEEN BeginTime AND EndTime) OR (@EndTime BETWEEN BeginTime AND EndTime) OR (BeginTime >= @BeginTime AND EndTime <= @EndTime))", parameters);
        }
    }
}
