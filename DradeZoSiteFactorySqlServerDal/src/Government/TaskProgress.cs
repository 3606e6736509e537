/*
 * Stores and reads task-progress rows in PE_GV_TaskProgress, keyed by ProgressId. Add sets the
 * next ProgressId from the current maximum and, like Update, sends the seven parameters from
 * GetParameters to a stored procedure. The deletes and the single-row lookup use plain SQL through
 * DBHelper. Both GetList overloads page through PR_Common_GetList sorted by ProgressId descending
 * and store its @Total output on the instance for GetTotalOfTaskProgress. The filtered overload
 * builds its condition string by passing each criterion to AppendStringSql, which drops empty or
 * "0" values and formats the rest according to the operator.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
    /// <summary>
    /// 任务进度的数据层实现
    /// </summary>
    public class TaskProgress : ITaskProgress
    {
        /// <summary>
        /// 存放记录总数的变量
        /// </summary>
        private int m_TotalOfTaskProgress;

        private int GetMaxId()
        {
            // Returns the largest ProgressId; Add adds one to it to get the new key.
            return DBHelper.GetMaxId("Pe_GV_TaskProgress", "ProgressId");
        }

        #region ITaskProgress 成员

        /// <summary>
        ///添加任务进度
        /// </summary>
        public bool Add(TaskProgressInfo taskProgressInfo)
        {
            // The new key is set on the passed object before the insert, so the caller sees it
            // afterwards; for example, a current maximum of 9 gives ProgressId 10.
            taskProgressInfo.ProgressId = GetMaxId() + 1;
            return DBHelper.ExecuteProc("PR_GV_TaskProgress_Add", GetParameters(taskProgressInfo));
        }

        /// <summary>
        ///更新任务进度
        /// </summary>
        public bool Update(TaskProgressInfo taskProgressInfo)
        {
            // Update reuses the Add parameter set, ProgressId included, as the object carries it.
            return DBHelper.ExecuteProc("PR_GV_TaskProgress_Update", GetParameters(taskProgressInfo));
        }

        /// <summary>
        ///删除任务进度
        /// </summary>
        public bool Delete(int id)
        {
            // Deletes one row through a typed @ProgressId parameter.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_TaskProgress WHERE ProgressId = @ProgressId", new Parameters("@ProgressId", DbType.Int32, id));
        }

        /// <summary>
        ///删除多个任务进度，用"，"连接
        /// </summary>
        public bool Delete(string idList)
        {
            // The id list is reduced by DBHelper.ToValidId, and the result is written into the IN
            // (...) clause as SQL text.
            return DBHelper.ExecuteSql(string.Format("DELETE FROM PE_GV_TaskProgress WHERE ProgressId IN ({0})",
                                                     DBHelper.ToValidId(idList)));
        }

        /// <summary>
        ///根据编号获得任务进度
        /// </summary>
        public TaskProgressInfo GetTaskProgressById(int id)
        {
            TaskProgressInfo taskProgressInfo = new TaskProgressInfo();

            //创建Sql语句
            string strSql = @"SELECT * FROM PE_GV_TaskProgress WHERE ProgressId=@ProgressId";

            var parms = new Parameters("@ProgressId", DbType.Int32, id);

            using (var reader = DBHelper.ExecuteReaderSql(strSql, parms))
            {
                // A miss returns a TaskProgressInfo constructed with true rather than null,
                // replacing the object created above.
                if (reader.Read())
                {
                    taskProgressInfo = TaskProgressFromrdr(reader);
                }
                else
                {
                    taskProgressInfo = new TaskProgressInfo(true);
                }
            }

            return taskProgressInfo;
        }

        /// <summary>
        ///获取任务进度列表
        /// </summary>
        public IList<TaskProgressInfo> GetList(int proposalId, string departmentIdList, string title, string description,
                                               string inputer, string beginInputeTime, string endInputtime, int startRowIndexId, int maxNumberRows)
        {
            // The 1=1 base lets every fragment from AppendStringSql begin with " AND ", whichever
            // criteria turn out to be present.
            StringBuilder filter = new StringBuilder("1=1");

            // proposalId is passed as text, so 0 becomes "0" and is dropped by AppendStringSql. A
            // negative value is not treated as empty and still produces a ProposalId = condition.
            filter.Append(AppendStringSql("ProposalId", proposalId.ToString(), "="));
            // The department list takes the "in" branch, so an empty or "0" list, or one with no
            // valid ids left, adds nothing.
            filter.Append(AppendStringSql("DepartmentId", departmentIdList, "in"));
            filter.Append(AppendStringSql("Title", title, "like"));
            filter.Append(AppendStringSql("Description", description, "like"));
            filter.Append(AppendStringSql("Inputer", inputer, "like"));
            // Both time bounds go through the default branch and become quoted literals. Either
            // bound can be left empty to leave that side of the range open, and giving both
            // produces two InputeTime conditions.
            filter.Append(AppendStringSql("InputeTime", beginInputeTime, ">="));
            filter.Append(AppendStringSql("InputeTime", endInputtime, "<="));

            //创建对象
            Microsoft.Practices.EnterpriseLibrary.Data.Database db = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();

            //创建集合
            IList<TaskProgressInfo> taskProgressInfoList = new List<TaskProgressInfo>();

            //创建Command对象
            var dbCommand = db.GetStoredProcCommand("PR_Common_GetList");

            //设置参数值
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ProgressId");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@Filter", DbType.String, filter.ToString());
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_TaskProgress");
            // The @Total output is read only after the reader below has been disposed, when SQL
            // Server has made output values available.
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);

            using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    taskProgressInfoList.Add(TaskProgressFromrdr(reader));
                }
            }

            //存放总数
            m_TotalOfTaskProgress = (int)db.GetParameterValue(dbCommand, "@Total");

            return taskProgressInfoList;

        }

        /// <summary>
        /// Returns one " AND column operator value" fragment, or an empty string when the column or
        /// value is null or empty or the value is exactly "0", so "0" means "no filter" for every
        /// criterion.
        /// </summary>
        private string AppendStringSql(string columnName, string value, string connector)
        {
            string res = string.Empty;
            // The placeholders are column, operator, opening text, value and closing text; the
            // branches differ only in what they place around the value.
            string baseSql = " AND {0} {1} {2}{3}{4}";
            if (string.IsNullOrEmpty(columnName) || string.IsNullOrEmpty(value) ||
                string.Compare(value, "0", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return res;
            }

            switch (connector)
            {
                // The id list is reduced by ToValidId and wrapped in parentheses. If no valid ids
                // remain, the condition is skipped rather than writing an empty IN ().
                case "in":
                    string validIds = DBHelper.ToValidId(value);
                    if (string.IsNullOrEmpty(validIds))
                    {
                        return res;
                    }
                    res += string.Format(baseSql, columnName, connector, "(", validIds, ")");
                    break;
                // A substring match: the value goes through FilterBadChar, single quotes are
                // doubled, and the result is wrapped in '%...%'.
                case "like":
                    res += string.Format(baseSql, columnName, connector, "'%", DBHelper.FilterBadChar(value).Replace("'", "''"), "%'");
                    break;
                // Written without quotes, for numeric columns such as ProposalId, with only
                // FilterBadChar applied to the value.
                case "=":
                    res += string.Format(baseSql, columnName, connector, string.Empty, DBHelper.FilterBadChar(value), string.Empty);
                    break;
                // Any other operator, here >= and <= on InputeTime, gets the value as a quoted
                // literal after FilterBadChar and quote doubling.
                default:
                    res += string.Format(baseSql, columnName, connector, "'", DBHelper.FilterBadChar(value).Replace("'", "''"), "'");
                    break;
            }
            return res;
        }

        /// <summary>
        ///获取任务进度列表
        /// </summary>
        public IList<TaskProgressInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            //创建对象
            Microsoft.Practices.EnterpriseLibrary.Data.Database db = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();

            //创建集合
            IList<TaskProgressInfo> taskProgressInfoList = new List<TaskProgressInfo>();

            //创建Command对象
            var dbCommand = db.GetStoredProcCommand("PR_Common_GetList");

            //设置参数值
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ProgressId");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            // An empty filter string, so this overload passes no conditions to the procedure.
            db.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_TaskProgress");
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);

            // Rows arrive in ProgressId descending order, and each one is mapped by
            // TaskProgressFromrdr before @Total is read back.
            using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    taskProgressInfoList.Add(TaskProgressFromrdr(reader));
                }
            }

            //存放总数
            m_TotalOfTaskProgress = (int)db.GetParameterValue(dbCommand, "@Total");

            return taskProgressInfoList;

        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetTotalOfTaskProgress()
        {
            // Returns the @Total from the last GetList call on this instance; it is 0 before any
            // such call.
            return m_TotalOfTaskProgress;
        }

        #endregion

        /// <summary>
        /// 存储过程参数
        /// </summary>
        private static Parameters GetParameters(TaskProgressInfo taskProgressInfo)
        {
            //存储过程参数
            var parms = new Parameters();
            // Add and Update share these seven parameters; InputeTime is sent typed as
            // DbType.DateTime.
            parms.AddInParameter("@ProgressId", DbType.Int32, taskProgressInfo.ProgressId);
            parms.AddInParameter("@ProposalId", DbType.Int32, taskProgressInfo.ProposalId);
            parms.AddInParameter("@DepartmentId", DbType.Int32, taskProgressInfo.DepartmentId);
            parms.AddInParameter("@Title", DbType.String, taskProgressInfo.Title);
            parms.AddInParameter("@Description", DbType.String, taskProgressInfo.Description);
            parms.AddInParameter("@Inputer", DbType.String, taskProgressInfo.Inputer);
            parms.AddInParameter("@InputeTime", DbType.DateTime, taskProgressInfo.InputeTime);
            return parms;
        }

        /// <summary>
        ///根据DataReader返回TaskProgress实体对象
        /// </summary>
        private static TaskProgressInfo TaskProgressFromrdr(NullableDataReader rdr)
        {
            // Maps the reader's current row by column name, reading InputeTime with GetDateTime;
            // the caller must already have called Read.
            TaskProgressInfo taskProgressInfo = new TaskProgressInfo();
            taskProgressInfo.ProgressId = rdr.GetInt32("ProgressId");
            taskProgressInfo.ProposalId = rdr.GetInt32("ProposalId");
            taskProgressInfo.DepartmentId = rdr.GetInt32("DepartmentId");
            taskProgressInfo.Title = rdr.GetString("Title");
            taskProgressInfo.Description = rdr.GetString("Description");
            taskProgressInfo.Inputer = rdr.GetString("Inputer");
            taskProgressInfo.InputeTime = rdr.GetDateTime("InputeTime");
            return taskProgressInfo;
        }
    }
}
