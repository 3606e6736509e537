/*
 * Business-layer entry point for class timetables: a private constructor and static members around
 * one ISchedule data-access object, which the DataAccess factory creates once during type
 * initialization. Most methods forward a single call to that object and return its result
 * unchanged. The class's own logic overlays temporary-schedule rows onto regular ones.
 * GetScheduleList rewrites matching rows and then maps them to ScheduleInfo through
 * CreateListByDataTable. GetTeachersubjecIDsBy and GetClassSubjectIdsBy build a three-field
 * "id,subject,flag" string for one weekday and part, which IsTemporary, and through it
 * TemporaryTitle, parse. Weekday text placed in a DataTable filter always passes through
 * EscapeFilterValue first.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.DalFactory;
using System;
using System.Data;
using System.Reflection;
using System.Text;
using DradeZo.Framework.Common;


namespace DradeZo.SiteFactory.Bll.Ssms
{
	/// <summary>
	/// 课表数据访问类。
	/// </summary>
	public sealed class Schedule 
	{
		//抽象工厂模式创建IDataAccess
        private static readonly ISchedule dal = DataAccess.CreateSchedule();
        /// <summary>
        /// The private constructor stops instances; every member is static and shares the single
        /// data-access field.
        /// </summary>
        private Schedule()
        { }
        
        #region Public 方法
            #region Add 增加课表
            /// <summary>
            /// 增加课表
            /// </summary>
            public static bool Add(ScheduleInfo scheduleInfo)
            {
                // Forwards straight to the data layer with no checks here, so the bool result and
                // any exception are the data layer's own.
                return dal.Add(scheduleInfo);
            }
            #endregion

            #region AddTemporary 增加临时课表
            /// <summary>
            /// 增加临时课表
            /// </summary>
            public static bool AddTemporary(TemporaryScheduleInfo temporaryScheduleInfo)
            {
                return dal.AddTemporary(temporaryScheduleInfo);
            }
            #endregion

            #region Update 更新课表
            /// <summary>
            /// 更新课表
            /// </summary>
            public static bool Update(ScheduleInfo scheduleInfo)
            {
                return dal.Update(scheduleInfo);
            }
            #endregion


            #region UpateTemporary 更新临时课表
            /// <summary>
            /// 更新临时课表
            /// </summary>
            public static bool UpateTemporary(TemporaryScheduleInfo temporaryScheduleInfo)
            {
                // The method name keeps the spelling of the data-layer method it calls, and
                // callers must use it as written.
                return dal.UpateTemporary(temporaryScheduleInfo);
            }
            #endregion


            #region Delete 删除课表
            /// <summary>
            /// 删除课表
            /// </summary>
            public static bool Delete(int ScheduleId)
            {
                return dal.Delete(ScheduleId);
            }
            #endregion

            #region DeleteTemporary 删除临时课表
            /// <summary>
            /// 删除临时课表
            /// </summary>
            public static bool DeleteTemporary(int temporaryScheduleID)
            {
                return dal.DeleteTemporary(temporaryScheduleID);
            }
            #endregion

            #region GetList 课表列表
            /// <summary>
            /// 课表列表
            /// </summary>
            public static IList<ScheduleInfo> GetList(int startRowIndexId, int maxNumberRows)
            {
                // Both paging values go through unchanged, and the data layer decides what the
                // start index means.
                return dal.GetList(startRowIndexId ,maxNumberRows);
            }
            #endregion

            #region GetScheduleById 根据ID获取对象
            /// <summary>
            ///根据ID获取对象
            /// </summary>
            public static ScheduleInfo GetScheduleById(int classId, int termId)
            {
                // Despite the name, the lookup key is the class and term pair, not a schedule ID.
                return dal.GetScheduleById(classId, termId);
            }
            #endregion

            #region GetTemporaryScheduleById 根据ID获取临时课表
            /// <summary>
            /// 根据ID获取临时课表
            /// </summary>
            public static TemporaryScheduleInfo GetTemporaryScheduleById(int classId, string weekDay, int partId, int termId)
            {
                // Identifies one temporary entry by class, weekday text, part and term, the same
                // keys the overlay code below matches on.
                return dal.GetTemporaryScheduleById(classId, weekDay, partId, termId);
            }
            #endregion

            #region GetScheduleBy 根据班级ID显示课表信息
            /// <summary>
            /// 根据班级ID显示课表信息
            /// </summary>
            public static DataTable GetScheduleBy(int termId, int classId, int teacherId, int partId, int subjectId, string weekDay, int type, bool isShowTemporary)
            {
                // All eight filters pass through unchanged. Callers in this class pass zero and an
                // empty weekday for filters they don't use: GetScheduleList passes type 3,
                // GetTeachersubjecIDsBy 1 and GetClassSubjectIdsBy 2.
                return dal.GetScheduleBy(termId, classId, teacherId, partId, subjectId, weekDay, type, isShowTemporary);
            }
            #endregion

            #region GetTemporaryScheduleBy 获取所有临时课表
            /// <summary>
            /// 获取所有临时课表
            /// </summary>
            public static DataTable GetTemporaryScheduleBy(int termId)
            {
                return dal.GetTemporaryScheduleBy(termId);
            }
            #endregion

            #region GetScheduleList

            /// <summary>
            /// 班级课表信息
            /// </summary>
            public static List<ScheduleInfo> GetScheduleList(int termId, string weekDay, int partId, int subjectId)
            {
                // Fetches with class and teacher set to zero, type 3 and isShowTemporary false;
                // the loops below then apply the temporary changes themselves.
                DataTable scheduleDt = GetScheduleBy(termId, 0, 0, partId, subjectId, weekDay, 3, false);
                DataTable temporaryScheduleDt = GetTemporaryScheduleBy(termId);

                // Compares every regular row with every temporary row, so the cost is the product
                // of the two row counts. When several temporary rows match one regular row, each
                // overwrites the previous one and the last match wins.
                foreach (DataRow row in scheduleDt.Rows)
                {
                    foreach (DataRow temporaryRow in temporaryScheduleDt.Rows)
                    {
                        // Keys are compared as text through ToString, so values of different
                        // column types still match when they print the same, and DBNull prints as
                        // an empty string. Both tables need ClassId, Weekday and PartID columns,
                        // or the indexer throws.
                        if (row["ClassId"].ToString() == temporaryRow["ClassId"].ToString() && row["Weekday"].ToString() == temporaryRow["Weekday"].ToString() && row["PartID"].ToString() == temporaryRow["PartID"].ToString())
                        {
                            row["SubjectID"] = temporaryRow["SubjectID"];
                            row["TeacherID"] = temporaryRow["TeacherID"];
                            // Flags the rewritten row so the mapped ScheduleInfo shows it was
                            // replaced. The schedule table must already have writable SubjectID,
                            // TeacherID and IsShowTemporary columns.
                            row["IsShowTemporary"] = true;
                        }
                    }
                }

                // Maps the table after the overlay, so the returned objects carry the temporary
                // teacher and subject.
                return CreateListByDataTable<ScheduleInfo>(scheduleDt);
            }

            #endregion

            #region GetTeachersubjecIDsBy 根据班级ID获取教师科目ID
            /// <summary>
            /// 根据班级ID获取教师科目ID
            /// </summary>
            public static string GetTeachersubjecIDsBy(int classId, string weekDay, int partId, int termId, bool IsShowTemporary)
            {
                StringBuilder stringBuilder = new StringBuilder();

                // Loads the class's whole term with type 1, then narrows it to one weekday and
                // part in memory below.
                DataTable scheduleDt = GetScheduleBy(termId, classId, 0, 0, 0, "", 1, false);
                DataTable temporaryScheduleDt = GetTemporaryScheduleBy(termId);

                DataRow[] scheduleRows = null;
                DataRow[] temporaryRows = null;

                // Builds a DataTable.Select filter: the weekday is quoted with its inner quotes
                // doubled, and partId is appended as a number. A null weekday concatenates as
                // empty text, which gives WeekDay=''.
                scheduleRows = scheduleDt.Select("WeekDay='" + EscapeFilterValue(weekDay) + "' AND PartID = " + partId);
                temporaryRows = temporaryScheduleDt.Select("ClassID = " + classId + " AND WeekDay='" + EscapeFilterValue(weekDay) + "' AND PartID=" + partId);

                // A temporary entry is used only when the class also has a regular entry for that
                // slot; with no regular row, the result falls through to the empty marker.
                if (scheduleRows.Length > 0)
                {
                    if ((temporaryRows.Length > 0 && IsShowTemporary))
                    {
                        if (stringBuilder.Length == 0)
                        {
                            // Uses the first matching temporary row, and appending the bool yields
                            // True. For example, teacher 9 and subject 4 give "9,4,True".
                            stringBuilder.Append(Convert.ToString(temporaryRows[0]["TeacherID"]) + "," + Convert.ToString(temporaryRows[0]["SubjectID"]) + "," + true);
                        }
                    }
                    else if (stringBuilder.Length == 0)
                    {
                        // Reached when there is no temporary row or IsShowTemporary is false. With
                        // regular teacher 7 and subject 3 the result is "7,3,False".
                        stringBuilder.Append(Convert.ToString(scheduleRows[0]["TeacherID"]) + "," + Convert.ToString(scheduleRows[0]["SubjectID"]) + "," + false);
                    }
                }

                if (string.IsNullOrEmpty(stringBuilder.ToString()))
                {
                    // Keeps the three comma-separated fields, here ",,False", so the split in
                    // IsTemporary can always read index 2.
                    stringBuilder.Append(",," + false);
                }

                return stringBuilder.ToString();
            }

            #endregion

            #region GetClassSubjectIdsBy 根据教师ID获取班级科目ID
            /// <summary>
            /// 根据教师ID获取班级科目ID
            /// </summary>
            public static string GetClassSubjectIdsBy(int teacherId, string weekDay, int partId, int termId, bool IsShowTemporary)
            {
                StringBuilder stringBuilder = new StringBuilder();
                // Same approach as GetTeachersubjecIDsBy but keyed by teacher: type 2, with the
                // teacher's whole term loaded and narrowed below.
                DataTable scheduleDt = GetScheduleBy(termId, 0, teacherId, 0, 0, "", 2, false);
                DataTable temporaryScheduleDt = GetTemporaryScheduleBy(termId);

                DataRow[] scheduleRows = null;
                DataRow[] temporaryRows = null;

                scheduleRows = scheduleDt.Select("WeekDay='" + EscapeFilterValue(weekDay) + "' AND PartID = " + partId);    //当前教师课表
                // Temporary rows are matched on TeacherID, so a slot this teacher takes only
                // through a temporary change is still found.
                temporaryRows = temporaryScheduleDt.Select("TeacherID = " + teacherId + " AND WeekDay='" + EscapeFilterValue(weekDay) + "' AND PartID=" + partId);    //临时课表

                // Unlike the class lookup, a temporary row wins here even when no regular row
                // exists, and it is ignored when IsShowTemporary is false. For example, temporary
                // class 12 with subject 4 gives "12,4,True".
                if (temporaryRows.Length > 0)
                {
                    if (IsShowTemporary)
                    {
                        if (stringBuilder.Length == 0)
                        {
                            stringBuilder.Append(Convert.ToString(temporaryRows[0]["ClassId"]) + "," + Convert.ToString(temporaryRows[0]["SubjectID"]) + "," + true);
                        }
                    }
                }

                // Falls back to the first regular row only when nothing was appended above, giving
                // for example "12,3,False".
                if (scheduleRows.Length > 0 && stringBuilder.Length == 0)
                {
                    stringBuilder.Append(Convert.ToString(scheduleRows[0]["ClassId"]) + "," + Convert.ToString(scheduleRows[0]["SubjectID"]) + "," + false);
                }

                if (string.IsNullOrEmpty(stringBuilder.ToString()))
                {
                    // Same empty marker ",,False", which keeps the three-field shape.
                    stringBuilder.Append(",," + false);
                }

                return stringBuilder.ToString();
            }

            #endregion

            #region IsExists 是否存在班级课表

            /// <summary>
            /// 是否存在班级课表
            /// </summary>
            public static bool IsExists(int classId, int termId)
            {
                return dal.IsExists(classId, termId);
            }

            #endregion


            #region GetScheduleIdBy 根据班级与星期，课次获取ID
            /// <summary>
            /// 根据班级ID与星期，课次获取ID
            /// </summary>
            public static int GetScheduleIdBy(int classId, string weekDay, int partId, int termId)
            {
                // Returns an int ID for the class, weekday, part and term; the value when no entry
                // exists is up to the data layer.
                return dal.GetScheduleIdBy(classId, weekDay, partId, termId);
            }
            #endregion


            #region CreateListByDataTable
            /// <summary>
            /// Builds one T per row by setting each public property from the column with the same
            /// name. A null or empty table gives an empty list, never null.
            /// </summary>
            public static List<T> CreateListByDataTable<T>(DataTable dt) where T : new()
            {
                List<T> list = new List<T>();
                if ((dt != null) && (dt.Rows.Count != 0))
                {
                    // Properties are read once and reused for every row.
                    PropertyInfo[] props = typeof(T).GetProperties();
                    foreach (DataRow row in dt.Rows)
                    {
                        T t = Activator.CreateInstance<T>();
                        // The object is added before its properties are set, so a row whose cells
                        // all fail to assign still yields an object with default values.
                        list.Add(t);
                        foreach (PropertyInfo propInfo in props)
                        {
                            try
                            {
                                // Assigns the raw cell with no conversion. Any failure is
                                // swallowed and leaves that property at its default: a missing
                                // column, DBNull, a value of another type such as Int64 into an
                                // int property, or a read-only property.
                                propInfo.SetValue(t, row[propInfo.Name], null);
                            }
                            catch { }
                        }
                    }
                }

                return list;
            }

            #endregion

            #region IsTemporary 班级、教师、星期、课次、学期是否临时调课
            /// <summary>
            /// 课表是否临时调课
            /// </summary>
            public static bool IsTemporary(int classId, int teacherId, string weekDay, int partId, int termId, bool IsShowTemporary, int type)
            {
                // Both strings are built on every call whatever the type, so each call fetches the
                // regular and temporary tables twice.
                bool isTemporary = false;
                string[] strings = new string[4];
                string teachersubjectIds = GetTeachersubjecIDsBy(classId, weekDay, partId, termId, IsShowTemporary);
                string classSubjectids = GetClassSubjectIdsBy(teacherId, weekDay, partId, termId, IsShowTemporary);
                // Type 1 reads the class-based string and type 2 the teacher-based one; any other
                // type returns false. The third field is the True or False appended above.
                switch (type)
                {
                    case 1:
                        strings = teachersubjectIds.Split(',');
                        isTemporary = DataConverter.CBoolean(strings[2]);
                        break;
                    case 2:
                        strings = classSubjectids.Split(',');
                        isTemporary = DataConverter.CBoolean(strings[2]);
                        break;
                }

                return isTemporary;
            }
            #endregion


            #region TemporaryTitle 是否临时调课说明
            public static string TemporaryTitle(int classId, int teacherId, string weekDay, int partId, int termId, bool IsShowTemporary, int type)
            {
                string title = string.Empty;

                // The fixed red-marking text is returned only when IsTemporary holds for the same
                // arguments; otherwise the result is the empty string.
                if (IsTemporary(classId, teacherId, weekDay, partId, termId, IsShowTemporary, type))
                {
                    title = "红色表示临时调课";
                }

                return title;
            }
            #endregion

        #endregion

        #region EscapeFilterValue 转义筛选表达式中的字符串值
            /// <summary>
            /// 转义筛选表达式中的字符串值
            /// </summary>
            private static string EscapeFilterValue(string value)
            {
                // Doubles single quotes so the value stays inside its quoted literal in a Select
                // filter: it's becomes it''s. Null comes back as null.
                return value == null ? null : value.Replace("'", "''");
            }
        #endregion
	}
}
