/*
 * Stores and reads reply-letter rows in PE_GV_ReplyLetter. Add and Update pass the same eleven
 * parameters from GetParameters to stored procedures, and Add first assigns the next Id as the
 * current maximum plus one. The deletes and the single-row lookup run plain SQL through DBHelper.
 * Both GetList overloads page through PR_Common_GetList with the newest Id first, using either an
 * empty filter or one built from the caller's criteria. Each stores the procedure's @Total output
 * in an instance field, so GetTotalOfReplyLetter gives that query's total only when called on the
 * same instance after the GetList call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
    /// <summary>
    /// 承办信的数据层实现
    /// </summary>
    public class ReplyLetter : IReplyLetter
    {
        /// <summary>
        /// 存放记录总数的变量
        /// </summary>
        private int m_TotalOfReplyLetter;

        /// <summary>
        /// Returns the largest existing Id in PE_GV_ReplyLetter; Add adds one to it to get the new
        /// key.
        /// </summary>
        private int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_GV_ReplyLetter", "Id");
        }

        #region IReplyLetter 成员

        /// <summary>
        ///添加承办信
        /// </summary>
        public bool Add(ReplyLetterInfo replyLetterInfo)
        {
            // The new key is written back onto the passed object before the insert, so the caller
            // can read the assigned Id afterwards; for example, a current maximum of 41 gives the
            // letter Id 42.
            replyLetterInfo.Id = GetMaxId() + 1;
            return DBHelper.ExecuteProc("PR_GV_ReplyLetter_Add", GetParameters(replyLetterInfo));
        }

        /// <summary>
        ///更新承办信
        /// </summary>
        public bool Update(ReplyLetterInfo replyLetterInfo)
        {
            // Update sends the full parameter set, Id included, taken from the object as it is.
            return DBHelper.ExecuteProc("PR_GV_ReplyLetter_Update", GetParameters(replyLetterInfo));
        }

        /// <summary>
        ///删除承办信
        /// </summary>
        public bool Delete(int id)
        {
            // Deletes one row by a typed @Id parameter and returns whatever DBHelper.ExecuteSql
            // reports.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_ReplyLetter WHERE Id = @Id", new Parameters("@Id", DbType.Int32, id));
        }

        /// <summary>
        ///删除多个承办信，用","连接
        /// </summary>
        public bool Delete(string idList)
        {
            // The comma-separated list first goes through DBHelper.ToValidId, and its result is
            // placed straight into the IN (...) text, because this call sends the list as SQL text
            // rather than as a parameter.
            return DBHelper.ExecuteSql(string.Format("DELETE FROM PE_GV_ReplyLetter WHERE Id in ({0})", DBHelper.ToValidId(idList)));
        }

        /// <summary>
        ///根据编号获得承办信
        /// </summary>
        public ReplyLetterInfo GetReplyLetterById(int id)
        {
            ReplyLetterInfo replyLetterInfo = new ReplyLetterInfo();

            //创建Sql语句
            string strSql = "SELECT * FROM PE_GV_ReplyLetter WHERE Id=@Id";

            var parms = new Parameters("@Id", DbType.Int32, id);

            using (var reader = DBHelper.ExecuteReaderSql(strSql, parms))
            {
                // The object created above is always replaced: a hit is mapped from the row, and a
                // miss yields a ReplyLetterInfo constructed with true instead of null.
                if (reader.Read())
                {
                    replyLetterInfo = ReplyLetterFromrdr(reader);
                }
                else
                {
                    replyLetterInfo = new ReplyLetterInfo(true);
                }
            }
            return replyLetterInfo;
        }

        /// <summary>
        ///获取承办信列表
        /// </summary>
        public IList<ReplyLetterInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            // Creates the default Enterprise Library database and a command for PR_Common_GetList.
            // That procedure receives the table name, column list, sort column and direction,
            // filter text and paging values as parameters.
            Microsoft.Practices.EnterpriseLibrary.Data.Database db = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();

            IList<ReplyLetterInfo> replyLetterInfoList = new List<ReplyLetterInfo>();

            //创建Command对象
            var dbCommand = db.GetStoredProcCommand("PR_Common_GetList");

            //设置参数值
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "Id");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            // An empty filter string, so this overload passes no conditions on top of the table,
            // sort and page values.
            db.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_ReplyLetter");
            // @Total is an output parameter and is read back only after the reader has been
            // disposed; SQL Server output values become available once the result set is closed.
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);

            // Rows are mapped in the order the procedure returns them, Id descending. After the
            // loop, @Total is cast to int, and that cast throws if the procedure leaves it as
            // DBNull.
            using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    replyLetterInfoList.Add(ReplyLetterFromrdr(reader));
                }
            }

            //存放总数
            m_TotalOfReplyLetter = (int)db.GetParameterValue(dbCommand, "@Total");

            return replyLetterInfoList;

        }

        /// <summary>
        /// 根据过滤条件获取列表
        /// </summary>
        public IList<ReplyLetterInfo> GetList(int proposalId, string departmentIdList, int resultType, string indexNumber,
                              string responsiblePerson, int startRowIndexId, int maxNumberRows)
        {
            // The filter starts with the always-true 1=1, so each condition below can be appended
            // as " AND ..." without checking whether it is the first.
            string filter = "1=1";

            // A proposalId of zero or less means no ProposalId restriction. A positive value is
            // written as a bare number; for example, 12 appends " AND ProposalId = 12".
            if (proposalId > 0)
            {
                filter += string.Format(" AND ProposalId = {0}", proposalId.ToString());
            }

            // The department list is reduced by DBHelper.ToValidId, and an empty result or exactly
            // "0" means every department.
            string departmentId = DBHelper.ToValidId(departmentIdList);
            if (!string.IsNullOrEmpty(departmentId) && String.Compare(departmentId, "0", StringComparison.OrdinalIgnoreCase) != 0)
            {
                filter += string.Format(" AND DepartmentId in ({0})", departmentId);
            }

            // As with proposalId, a resultType of zero or less adds no condition.
            if (resultType > 0)
            {
                filter += string.Format(" AND ResultType = {0}", resultType.ToString());
            }

            // Text criteria become substring LIKE matches. The value goes through
            // DBHelper.FilterBadChar, and then each remaining single quote is doubled so the value
            // stays inside the quoted literal.
            if (!string.IsNullOrEmpty(indexNumber))
            {
                filter += string.Format(" AND IndexNumber like '%{0}%'", DBHelper.FilterBadChar(indexNumber).Replace("'", "''"));
            }

            // Same treatment as IndexNumber: FilterBadChar, quote doubling and a '%...%' substring
            // match.
            if (!string.IsNullOrEmpty(responsiblePerson))
            {
                filter += string.Format(" AND ResponsiblePerson like '%{0}%'", DBHelper.FilterBadChar(responsiblePerson).Replace("'", "''"));
            }

            // This paging call matches the unfiltered overload except that @Filter carries the
            // conditions built above.
            Microsoft.Practices.EnterpriseLibrary.Data.Database db = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();

            IList<ReplyLetterInfo> replyLetterInfoList = new List<ReplyLetterInfo>();

            //创建Command对象
            var dbCommand = db.GetStoredProcCommand("PR_Common_GetList");

            //设置参数值
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "Id");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_ReplyLetter");
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);

            using (var reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    replyLetterInfoList.Add(ReplyLetterFromrdr(reader));
                }
            }

            //存放总数
            m_TotalOfReplyLetter = (int)db.GetParameterValue(dbCommand, "@Total");

            return replyLetterInfoList;

        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetTotalOfReplyLetter()
        {
            // Returns the @Total stored by the last GetList call on this instance. It is 0 before
            // any such call, and Add, Update and Delete never change it.
            return m_TotalOfReplyLetter;
        }

        #endregion

        /// <summary>
        /// 存储过程参数
        /// </summary>
        private static Parameters GetParameters(ReplyLetterInfo replyLetterInfo)
        {
            //存储过程参数
            var parms = new Parameters();
            // Add and Update share this one set of eleven parameters, so a new column has to be
            // added here to reach both procedures.
            parms.AddInParameter("@Id", DbType.Int32, replyLetterInfo.Id);
            parms.AddInParameter("@ProposalId", DbType.Int32, replyLetterInfo.ProposalId);
            parms.AddInParameter("@DepartmentId", DbType.Int32, replyLetterInfo.DepartmentId);
            parms.AddInParameter("@IndexNumber", DbType.String, replyLetterInfo.IndexNumber);
            parms.AddInParameter("@ResultType", DbType.Int32, replyLetterInfo.ResultType);
            parms.AddInParameter("@Content", DbType.String, replyLetterInfo.Content);
            parms.AddInParameter("@ResponsiblePerson", DbType.String, replyLetterInfo.ResponsiblePerson);
            parms.AddInParameter("@Contractors", DbType.String, replyLetterInfo.Contractors);
            parms.AddInParameter("@ContractorsTelphone", DbType.String, replyLetterInfo.ContractorsTelphone);
            parms.AddInParameter("@Partner", DbType.String, replyLetterInfo.Partner);
            parms.AddInParameter("@PartnerTelphone", DbType.String, replyLetterInfo.PartnerTelphone);
            return parms;
        }

        /// <summary>
        ///根据DataReader返回ReplyLetter实体对象
        /// </summary>
        private static ReplyLetterInfo ReplyLetterFromrdr(NullableDataReader rdr)
        {
            // Maps the reader's current row by column name, so the caller must already have called
            // Read.
            ReplyLetterInfo replyLetterInfo = new ReplyLetterInfo();
            replyLetterInfo.Id = rdr.GetInt32("Id");
            replyLetterInfo.ProposalId = rdr.GetInt32("ProposalId");
            replyLetterInfo.DepartmentId = rdr.GetInt32("DepartmentId");
            replyLetterInfo.IndexNumber = rdr.GetString("IndexNumber");
            replyLetterInfo.ResultType = rdr.GetInt32("ResultType");
            replyLetterInfo.Content = rdr.GetString("Content");
            replyLetterInfo.ResponsiblePerson = rdr.GetString("ResponsiblePerson");
            replyLetterInfo.Contractors = rdr.GetString("Contractors");
            replyLetterInfo.ContractorsTelphone = rdr.GetString("ContractorsTelphone");
            replyLetterInfo.Partner = rdr.GetString("Partner");
            replyLetterInfo.PartnerTelphone = rdr.GetString("PartnerTelphone");
            return replyLetterInfo;
        }
    }
}
