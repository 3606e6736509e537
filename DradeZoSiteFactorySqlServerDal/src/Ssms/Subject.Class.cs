/*
 * Reads and writes subject records in PE_SS_Subject. On delete it also removes the subject's rows
 * from the exam, score, target-score and teacher-assignment tables. Add sets SubjectId to one
 * above the current maximum before the add procedure runs. Add and Update share GetParameters, and
 * row reads go through SubjectFromrdr. Both GetList overloads page through PR_Common_GetList and
 * leave the @Total output in m_TotalOfSubject, so GetTotalOfSubject reflects whichever list call
 * ran last on the instance.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.Framework.Database;
using DradeZo.Framework.Common;

using System.Collections;

namespace DradeZo.SiteFactory.SqlServerDal.Ssms
{
    /// <summary>
    /// 科目(基础数据)
    /// </summary>
    public class Subject : ISubject
    {
        private int m_TotalOfSubject;

        /// <summary>
        /// 添加科目(基础数据)
        /// </summary>
        public bool Add(SubjectInfo subjectInfo)
        {
            string cmdText = "PR_Ssms_Subject_Add";

            // If GetMaxId returns 7, the new subject gets 8. That id is written into the caller's
            // object before the parameters are built from it.
            int _maxNumeratorId = GetMaxId() + 1;
            subjectInfo.SubjectId = _maxNumeratorId;

            return DBHelper.ExecuteProc(cmdText, GetParameters(subjectInfo));
        }

        /// <summary>
        /// 更新科目(基础数据)
        /// </summary>
        public bool Update(SubjectInfo subjectInfo)
        {
            var cmdText = "PR_Ssms_Subject_Update";

            // Sends the same three parameters as Add, so the SubjectId must already be set on the
            // object.
            return DBHelper.ExecuteProc(cmdText, GetParameters(subjectInfo));
        }

        /// <summary>
        /// 删除科目(基础数据)
        /// </summary>
        public bool Delete(int subjectId)
        {
            // One batch with one parameter. Exam links, scores, target scores and teacher
            // assignments of the subject are removed first, and the subject row itself is deleted
            // last.
            var cmdText = "Delete From PE_SS_ExaminationSubject Where SubjectId = @SubjectId ;" +
                "Delete From PE_SS_Score Where SubjectId = @SubjectId;" +
                "Delete From PE_SS_TargetScore Where SubjectId = @SubjectId;" +
                "Delete From PE_SS_TeacherClassSubject where SubjectId = @SubjectId;" +
                "Delete From PE_SS_Subject where SubjectId = @SubjectId;";

            return DBHelper.ExecuteSql(cmdText, new Parameters("@SubjectId", DbType.Int32, subjectId));
        }

        /// <summary>
        /// 获取SubjectInfo实体类
        /// </summary>
        public SubjectInfo GetSubjectById(int id)
        {
            SubjectInfo _subjectInfo = new SubjectInfo();
            var paras = new Parameters("@ItemId", DbType.Int32, id);
            using (var rdr = DBHelper.ExecuteReaderSql("select * from PE_SS_Subject where SubjectId=@ItemId", paras))
            {
                if (rdr.Read())
                {
                    _subjectInfo = SubjectFromrdr(rdr);
                }
                else
                {
                    // When no row matches, the caller gets a SubjectInfo built with true instead
                    // of null.
                    return new SubjectInfo(true);
                }
            }
            return _subjectInfo;
        }

        /// <summary>
        /// 获取SubjectInfo实体类列表
        /// </summary>
        public System.Collections.Generic.IList<SubjectInfo> GetList(int startRowIndexId, int maxNumberRows, int status, string type)
        {
            Database db = DatabaseFactory.CreateDatabase();

            System.Collections.Generic.IList<SubjectInfo> subjectList = new System.Collections.Generic.List<SubjectInfo>();

            var cmdText = "PR_Common_GetList";

            DbCommand dbCommand = db.GetStoredProcCommand(cmdText);
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "SubjectID");
            // A type of "1" sorts by SubjectID descending. Any other value, null included, sorts
            // ascending.
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, type == "1" ? "DESC" : "ASC");
            var sqlWhere = "*";
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, sqlWhere);
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_SS_Subject");

            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            string sql = "";

            // A status of 0 or below leaves @Filter as an empty string, so no status condition is
            // sent. For example, status 2 sends the filter " Status = 2".
            if (status > 0)
            {
                sql = sql + " Status = " + status;
            }
            db.AddInParameter(dbCommand, "@Filter", DbType.String, sql);

            using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    subjectList.Add(SubjectFromrdr(rdr));
                }
            }
            // Read once the reader is closed, and overwrites any count from an earlier list call.
            m_TotalOfSubject = (int)db.GetParameterValue(dbCommand, "@Total");
            return subjectList;
        }

        /// <summary>
        /// 获取SubjectInfo实体类列表
        /// </summary>
        public System.Collections.Generic.IList<SubjectInfo> GetList(int startRowIndexId, int maxNumberRows, int status)
        {
            // Works like the overload that takes type, except the order is always SubjectID
            // ascending.
            Database db = DatabaseFactory.CreateDatabase();

            System.Collections.Generic.IList<SubjectInfo> subjectList = new System.Collections.Generic.List<SubjectInfo>();

            var cmdText = "PR_Common_GetList";

            DbCommand dbCommand = db.GetStoredProcCommand(cmdText);
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "SubjectID");
            const string sqlWhere = "*";
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, sqlWhere);
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "ASC");
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_SS_Subject");
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            string sql = "";

            if (status > 0)
            {
                sql = sql + " Status = " + status;
            }
            db.AddInParameter(dbCommand, "@Filter", DbType.String, sql);
            using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    subjectList.Add(SubjectFromrdr(rdr));
                }
            }
            m_TotalOfSubject = (int)db.GetParameterValue(dbCommand, "@Total");
            return subjectList;
        }

        /// <summary>
        /// 获取科目(基础数据)的记录总数
        /// </summary>
        public int GetTotalOfSubject()
        {
            return m_TotalOfSubject;
        }

        /// <summary>
        /// Builds the three parameters that Add and Update send, from the object's fields.
        /// </summary>
        private static Parameters GetParameters(SubjectInfo subjectInfo)
        {
            var _param = new Parameters();
            _param.AddInParameter("@SubjectId", DbType.Int32, subjectInfo.SubjectId);
            _param.AddInParameter("@SubjectName", DbType.String, subjectInfo.SubjectName);
            _param.AddInParameter("@Status", DbType.Int32, subjectInfo.Status);
            return _param;
        }

        /// <summary>
        /// Maps SubjectId, SubjectName and Status from the current row by column name, so the query
        /// must return all three columns.
        /// </summary>
        private static SubjectInfo SubjectFromrdr(NullableDataReader rdr)
        {
            SubjectInfo subjectInfo = new SubjectInfo();
            subjectInfo.SubjectId = rdr.GetInt32("SubjectId");
            subjectInfo.SubjectName = rdr.GetString("SubjectName");
            subjectInfo.Status = rdr.GetInt32("Status");
            return subjectInfo;
        }

        /// <summary>
        /// 根据科目Id获取科目的名称
        /// </summary>
        /// <param name="subjectId">科目Id</param>
        public string GetSubjectsNameBysubjectId(int subjectId)
        {
            Parameters _param = new Parameters();
            _param.AddInParameter("@SubjectId", DbType.Int32, subjectId);
            var sql = @"SELECT SubjectName FROM PE_SS_Subject WHERE SubjectId = @SubjectId";

            // Stays empty when no subject has this id.
            string subjectsName = "";
            using (var rdr = DBHelper.ExecuteReaderSql(sql, _param))
            {
                while (rdr.Read())
                {
                    subjectsName = rdr.GetString("SubjectName");
                }
            }
            return subjectsName;
        }

        /// <summary>
        /// 取最大科目Id
        /// </summary>
        private static int GetMaxId()
        {
            // Add adds one to this value to get the next SubjectId.
            return DBHelper.GetMaxId("PE_SS_Subject", "subjectId");
        }

        /// <summary>
        /// 根据科目名称得到ID
        /// </summary>
        /// <param name="subjectsName">科目名称</param>
        public int GetSubjectIdBySubjectsName(string subjectsName)
        {
            Parameters _param = new Parameters();
            _param.AddInParameter("@SubjectName", DbType.String, subjectsName);
            var sql = @"SELECT SubjectId FROM PE_SS_Subject WHERE SubjectName = @SubjectName";

            // Stays 0 when no subject has this name. If several subjects shared the name, the id
            // of the last row read would be returned.
            int subjectsID = 0;
            using (var rdr = DBHelper.ExecuteReaderSql(sql, _param))
            {
                while (rdr.Read())
                {
                    subjectsID = rdr.GetInt32("SubjectId");
                }
            }

            return subjectsID;
        }

        /// <summary>
        /// 根据科目状态得到科目的数量
        /// </summary>
        public int SubjectNum(int status)
        {
            Parameters _param = new Parameters();
            _param.AddInParameter("@Status", DbType.Int32, status);
            // COUNT(*) always yields exactly one row. It is aliased num so that it can be read by
            // name, and the loop therefore runs once.
            var sql = @"SELECT COUNT(*) as num  FROM PE_SS_Subject WHERE Status = @Status";

            int num = 0;
            using (var rdr = DBHelper.ExecuteReaderSql(sql, _param))
            {
                while (rdr.Read())
                {
                    num = rdr.GetInt32("num");
                }
            }
            return num;
        }

        /// <summary>
        /// 新建科目时判重名
        /// </summary>
        public bool ExistssubjectName(string subjectName)
        {
            Parameters _param = new Parameters();
            _param.AddInParameter("@SubjectName", DbType.String, subjectName);
            // Checks the name against all subjects, whatever their status.
            var sql = @"SELECT COUNT(*) FROM PE_SS_Subject WHERE SubjectName = @SubjectName";

            return DBHelper.ExistsSql(sql, _param);
        }

        /// <summary>
        /// 锁定删除学科
        /// </summary>
        public bool LockedSubject(int subjectId, int status)
        {
            Parameters _param = new Parameters();
            _param.AddInParameter("@SubjectId", DbType.Int32, subjectId);
            _param.AddInParameter("@Status", DbType.Int32, status);

            // Any exception from the procedure call is caught and turned into false, the same
            // result as an unsuccessful run.
            try
            {
                return DBHelper.ExecuteProc(@"PR_Ssms_Subjects_LockedSubjects", _param);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 取出正常学科
        /// </summary>
        public ArrayList GetSubjectId()
        {
            Parameters param = new Parameters();
            // Only subjects with Status 1 are returned. Each id is stored boxed as an int in the
            // ArrayList.
            var sql = "SELECT SubjectId FROM PE_SS_Subject WHERE Status =1";
            
            ArrayList subjectIdList = new ArrayList();
            using (var rdr = DBHelper.ExecuteReaderSql(sql, param))
            {
                while (rdr.Read())
                {
                    subjectIdList.Add(rdr.GetInt32("SubjectId"));
                }
            }
            return subjectIdList;
        }    

        /// <summary>
        /// 根据科目Id数组取出科目Id,名称字典
        /// </summary>
        public string[] GetSubjectDicById(string arrayId, int status)
        {
            // Index 0 collects ids and index 1 collects names, each joined with commas. Both stay
            // null when no row matches.
            string[] _strArray = new string[2];
            string sql = "";
            // A negative status drops the status condition; 0 or above restricts the result to
            // that status.
            if (status < 0)
            {
                sql = "SELECT SubjectId, SubjectName FROM PE_SS_Subject WHERE SubjectId IN (" + DBHelper.ToValidId(arrayId) + ")";
            }
            else
            {
                sql = "SELECT SubjectId, SubjectName FROM PE_SS_Subject WHERE Status = " + status.ToString() + " AND SubjectId IN (" + DBHelper.ToValidId(arrayId) + ")";
            }
            // The reader is disposed in the finally block, so it is released even when a read
            // throws.
            NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql);
            try
            {
                while (rdr.Read())
                {
                    // Each row is prepended, so values come out in reverse read order with a
                    // trailing comma. For example, rows (1, Math) then (2, Art) give "2,1," and
                    // "Art,Math,".
                    _strArray[0] = rdr.GetInt32("SubjectId").ToString() + "," + _strArray[0];
                    _strArray[1] = rdr.GetString("SubjectName") + "," + _strArray[1];
                }
            }
            finally
            {
                if (rdr != null)
                    rdr.Dispose();
            }
            return _strArray;
        }
    }
}
