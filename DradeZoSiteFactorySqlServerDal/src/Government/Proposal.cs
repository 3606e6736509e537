/*
 * Manages proposal rows in PE_GV_Proposal and, on deletion, the rows in six related tables keyed
 * by ProposalId. Add gives each new proposal the current ProposalId maximum plus one, and Add and
 * Update pass the same parameter set to their procedures. Searches build a WHERE text from
 * category, meeting, id list, keyword column and status, then hand it to the paging GetList. That
 * method maps rows with ProposalFromrdr and stores the matching count in an instance field that
 * GetTotalOfProposal reads. Status changes go through direct UPDATE statements, for one id or a
 * list of ids.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.SiteFactory.Model.Government;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.Framework.Database;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
    /// <summary>
    /// 提案数据访问实现类
    /// </summary>
    public class Proposal : IProposal
    {
        /// <summary>
        /// 记录总数
        /// </summary>
        private int m_TotalOfProposal;
        /// <summary>
        /// 获取Id最大值
        /// </summary>
        private int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_GV_Proposal", "ProposalId");
        }
        /// <summary>
        /// Uses the id helper on the ProposalNumber column, so it returns the highest proposal
        /// number stored, not the highest id; unlike Add, no increment is applied here.
        /// </summary>
        public int GetProposalNumberMaxNum()
        {
            return DBHelper.GetMaxId("PE_GV_Proposal", "ProposalNumber");
        }
        /// <summary>
        /// 添加一条记录
        /// </summary>
        public bool Add(ProposalInfo proposalInfo)
        {
            // The id is set on the caller's object before the insert runs; with a current maximum
            // of 120 the new proposal gets 121.
            proposalInfo.ProposalId = GetMaxId() + 1;
            return DBHelper.ExecuteProc("PR_GV_Proposal_Add", GetParameters(proposalInfo));
        }
        /// <summary>
        /// 修改一条记录
        /// </summary>
        public bool Update(ProposalInfo proposalInfo)
        {
            return DBHelper.ExecuteProc("PR_GV_Proposal_Update", GetParameters(proposalInfo));
        }
        /// <summary>
        /// 删除一条记录
        /// </summary>
        public bool Delete(int id)
        {
            // The related tables are cleared before the PE_GV_Proposal row, in one batch that
            // shares one @ProposalId parameter. This leaves no evaluation, reply letter, task
            // progress, distribution, proposer or assignment row for an id that no longer exists.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_ProposalEvaluation WHERE ProposalId=@ProposalId; DELETE FROM PE_GV_ReplyLetter WHERE ProposalId=@ProposalId;"
                                            + "DELETE FROM PE_GV_TaskProgress WHERE ProposalId=@ProposalId; "
                                            + "DELETE FROM PE_GV_DistributeTasks WHERE ProposalId=@ProposalId;"
                                            + "DELETE FROM PE_GV_Proposer WHERE ProposalId=@ProposalId; "
                                            + "DELETE FROM PE_GV_AssignProposal WHERE ProposalId=@ProposalId; "
                                            + "DELETE FROM PE_GV_Proposal WHERE ProposalId = @ProposalId", 
                                            new Parameters("@ProposalId", DbType.Int32, id));
        }
        /// <summary>
        /// Runs the same seven deletes as the single-id overload, in the same order, with the
        /// normalised id list placed as text in each IN clause.
        /// </summary>
        public bool Delete(string arrayId)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_ProposalEvaluation WHERE ProposalId IN(" + DBHelper.ToValidId(arrayId) + "); DELETE FROM PE_GV_ReplyLetter WHERE ProposalId IN(" + DBHelper.ToValidId(arrayId) + ");"
                                            + "DELETE FROM PE_GV_TaskProgress WHERE ProposalId IN(" + DBHelper.ToValidId(arrayId) + "); "
                                            + "DELETE FROM PE_GV_DistributeTasks WHERE ProposalId IN(" + DBHelper.ToValidId(arrayId) + ");"
                                            + "DELETE FROM PE_GV_Proposer WHERE ProposalId IN(" + DBHelper.ToValidId(arrayId) + "); "
                                            + "DELETE FROM PE_GV_AssignProposal WHERE ProposalId IN(" + DBHelper.ToValidId(arrayId) + "); "
                                            + "DELETE FROM PE_GV_Proposal WHERE ProposalId IN("+DBHelper.ToValidId(arrayId) + ")");
        }
        /// <summary>
        /// 根据记录Id获取记录对象
        /// </summary>
        public ProposalInfo GetProposalById(int id)
        {
            Parameters param = new Parameters("@ProposalId", DbType.Int32, id);

            ProposalInfo proposalInfo = new ProposalInfo();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_Proposal WHERE ProposalId=@ProposalId", param))
            {
                // Only the first matching row is mapped; an unknown id yields the object from the
                // bool constructor, so null is never returned.
                if (rdr.Read())
                {
                    proposalInfo = ProposalFromrdr(rdr);
                }
                else
                {
                    proposalInfo = new ProposalInfo(true);
                }
            }
            return proposalInfo;
        }

        /// <summary>
        /// 根据提案ID列表，获取列表
        /// </summary>
        /// <param name="proposalIdList">The proposal id list.</param>
        public IList<ProposalInfo> GetListByProposalIdList(string proposalIdList)
        {
            IList<ProposalInfo> list = new List<ProposalInfo>();

            // The raw list is normalised once and reused in the query; an empty result, or a
            // result of exactly "0", returns the empty list without querying.
            string validids = DBHelper.ToValidId(proposalIdList);
            if (string.IsNullOrEmpty(validids) || string.Compare(validids, "0", StringComparison.OrdinalIgnoreCase) == 0)
                return list;

            // The query has no ORDER BY, so rows come back in whatever order the server returns
            // them, not in the order of the id list.
            string sql = string.Format("SELECT * FROM PE_GV_Proposal WHERE ProposalId in ({0})", validids);

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql))
            {
                while (rdr.Read())
                {
                    list.Add(ProposalFromrdr(rdr));
                }
            }
            
            return list;
        }


        /// <summary>
        /// 根据查询条件获取一页记录
        /// </summary>
        /// <param name="startRowIndexId">起始行索引id</param>
        /// <param name="maxNumberRows">读取的行数</param>
        /// <param name="filter">查询条件</param>
        public IList<ProposalInfo> GetList(int startRowIndexId, int maxNumberRows, string filter)
        {
            Database database = DatabaseFactory.CreateDatabase();

            IList<ProposalInfo> proposalList = new List<ProposalInfo>();

            // Uses the same shared paging procedure as the other data classes, sorted by
            // ProposalID descending with all columns selected.
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");

            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ProposalID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_Proposal");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    proposalList.Add(ProposalFromrdr(rdr));
                }
            }
            // The total is read after the reader is disposed, because ADO.NET fills the output
            // parameters of a reader command only once the reader is closed.
            m_TotalOfProposal = (int)database.GetParameterValue(dbCommand, "@Total");

            return proposalList;
        }
        /// <summary>
        /// 搜索记录
        /// </summary>
        /// <param name="startRowIndexId">起始行索引id</param>
        /// <param name="maxNumberRows">读取的行数</param>
        /// <param name="categoryId">类型id</param>
        /// <param name="meetingId">届次id</param>
        /// <param name="type">搜索类型</param>
        /// <param name="keyWord">关键词</param>
        /// <param name="status">提案状态</param>
        public IList<ProposalInfo> GetList(int startRowIndexId, int maxNumberRows, int categoryId, int meetingId, int type, string keyWord, int status, string proposalIdList)
        {
            // The 1=1 start lets every optional condition be appended with a leading " AND ". For
            // example, categoryId 3, meetingId 0, type 0 and status -2 give "1=1 AND CategoryId =
            // 3 AND (Status = 2 OR Status = 3)".
            StringBuilder filter = new StringBuilder("1=1");

            // Zero or negative category and meeting ids add no condition; positive values are
            // appended as integers, so no quoting is involved.
            if (categoryId > 0)
            {
                filter.Append(" AND CategoryId = " + categoryId);
            }
            if (meetingId > 0)
            {
                filter.Append(" AND MeetingId = " + meetingId);
            }

            // A non-empty id list limits the results to those ids, on top of the other conditions.
            if (!string.IsNullOrEmpty(proposalIdList))
            {
                //删除相同，增加执行删除无效参数判断，即：字母转换成0 的判断
                filter.Append(" AND ProposalId IN (" +DBHelper.ToValidId(proposalIdList)+")");
            }

            // The type selects the column that the keyword is matched against; values outside 1 to
            // 5 add no keyword condition, and the keyword itself isn't checked for emptiness here.
            if (type > 0)
            {
                // Type 5 matches departments by name through a subquery on PE_GV_Department, then
                // filters proposals on the ids of those departments.
                switch (type)
                {
                    //按提案编号搜索
                    case 1: filter.Append(" AND ProposalNumber LIKE '%" + DBHelper.FilterBadChar(keyWord) + "%'");
                        break;
                    //按提案标题搜索    
                    case 2: filter.Append(" AND ProposalTitle LIKE '%" + DBHelper.FilterBadChar(keyWord) + "%'");
                        break;
                    //按分案编号搜索    
                    case 3: filter.Append(" AND IndexNumber LIKE '%" + DBHelper.FilterBadChar(keyWord) + "%'");
                        break;
                    //按提案者搜索
                    case 4: filter.Append(" AND ProposalOrigin LIKE '%" + DBHelper.FilterBadChar(keyWord) + "%'");
                        break;
                    //按承办单位搜索
                    case 5: filter.Append(" AND DepartmentId IN (SELECT D.DepartmentId FROM PE_GV_Department AS D WHERE D.DepartmentName LIKE '%" + DBHelper.FilterBadChar(keyWord) + "%')");
                        break;
                }
            }
            // -1 means any status, -2 matches statuses 2 and 3 together, and any other value is
            // compared for equality; for example, 4 gives " AND Status =4".
            if (status != -1)
            {
                if (status == -2)
                {
                    filter.Append(" AND (Status = 2 OR Status = 3)");
                }
                else
                {
                    filter.Append(" AND Status =" + status);
                }
            }

            // Runs through the paging GetList, so it also replaces the stored total.
            return this.GetList(startRowIndexId, maxNumberRows, filter.ToString());
        }
        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetTotalOfProposal(int categoryId, int meetingId, int type, string keyWord, int status)
        {
            // Returns the count stored by the most recent paging call on this instance, so call it
            // after the matching GetList.
            return m_TotalOfProposal;
        }
        /// <summary>
        /// Add and Update share this builder, so every field, ProposalId included, is sent to both
        /// procedures, and these names must match both.
        /// </summary>
        private static Parameters GetParameters(ProposalInfo proposalInfo)
        {
            Parameters param = new Parameters();

            param.AddInParameter("@ProposalId", DbType.Int32, proposalInfo.ProposalId);
            param.AddInParameter("@CategoryId", DbType.Int32, proposalInfo.CategoryId);
            param.AddInParameter("@MeetingId", DbType.Int32, proposalInfo.MeetingId);
            param.AddInParameter("@ProposalNumber", DbType.Int32, proposalInfo.ProposalNumber);
            param.AddInParameter("@ProposalTitle", DbType.String, proposalInfo.ProposalTitle);
            param.AddInParameter("@IndexNumber", DbType.String, proposalInfo.IndexNumber);
            param.AddInParameter("@Content", DbType.String, proposalInfo.Content);
            param.AddInParameter("@ProposalOrigin", DbType.String, proposalInfo.ProposalOrigin);
            param.AddInParameter("@Timelimit", DbType.DateTime, proposalInfo.Timelimit);
            param.AddInParameter("@DepartmentId", DbType.Int32, proposalInfo.DepartmentId);
            param.AddInParameter("@ReplyContact", DbType.String, proposalInfo.ReplyContact);
            param.AddInParameter("@IsReserch", DbType.Boolean, proposalInfo.IsReserch);
            param.AddInParameter("@Inputer", DbType.String, proposalInfo.Inputer);

            param.AddInParameter("@InputTime", DbType.DateTime, proposalInfo.InputTime);
            param.AddInParameter("@Superintendent", DbType.String, proposalInfo.Superintendent);
            param.AddInParameter("@Dutyofficer", DbType.String, proposalInfo.Dutyofficer);
            param.AddInParameter("@Level", DbType.Int32, proposalInfo.Level);

            param.AddInParameter("@IsApprove", DbType.Boolean, proposalInfo.IsApprove);
            param.AddInParameter("@InstructionsPerson", DbType.String, proposalInfo.InstructionsPerson);
            param.AddInParameter("@InstructionsOpinion", DbType.String, proposalInfo.InstructionsOpinion);
            param.AddInParameter("@InstructionsTime", DbType.DateTime, proposalInfo.InstructionsTime);
            param.AddInParameter("@Approver", DbType.String, proposalInfo.Approver);
            param.AddInParameter("@ApproverOpinion", DbType.String, proposalInfo.ApproverOpinion);
            param.AddInParameter("@ApproveTime", DbType.DateTime, proposalInfo.ApproveTime);

            param.AddInParameter("@Status", DbType.Int32, proposalInfo.Status);
            param.AddInParameter("@IsPublic", DbType.Boolean, proposalInfo.IsPublic);
            return param;
        }
        private static ProposalInfo ProposalFromrdr(NullableDataReader rdr)
        {
            ProposalInfo proposalInfo = new ProposalInfo();
            
            // Columns are read by name, so the mapping doesn't depend on the column order of the
            // SELECT * result.
            proposalInfo.ProposalId = rdr.GetInt32("ProposalId");
            proposalInfo.CategoryId = rdr.GetInt32("CategoryId");
            proposalInfo.MeetingId = rdr.GetInt32("MeetingId");
            proposalInfo.ProposalNumber = rdr.GetInt32("ProposalNumber");
            proposalInfo.ProposalTitle = rdr.GetString("ProposalTitle");
            proposalInfo.IndexNumber = rdr.GetString("IndexNumber");
            proposalInfo.Content = rdr.GetString("Content");
            proposalInfo.ProposalOrigin = rdr.GetString("ProposalOrigin");
            proposalInfo.Timelimit = rdr.GetDateTime("Timelimit");
            proposalInfo.DepartmentId = rdr.GetInt32("DepartmentId");
            proposalInfo.ReplyContact = rdr.GetString("ReplyContact");
            proposalInfo.IsReserch = rdr.GetBoolean("IsReserch");
            proposalInfo.Inputer = rdr.GetString("Inputer");

            proposalInfo.InputTime = rdr.GetDateTime("InputTime");
            proposalInfo.Superintendent = rdr.GetString("Superintendent");
            proposalInfo.Dutyofficer = rdr.GetString("Dutyofficer");
            proposalInfo.Level = rdr.GetInt32("Level");

            proposalInfo.IsApprove = rdr.GetBoolean("IsApprove");
            proposalInfo.InstructionsPerson = rdr.GetString("InstructionsPerson");
            proposalInfo.InstructionsOpinion = rdr.GetString("InstructionsOpinion");
            proposalInfo.InstructionsTime = rdr.GetDateTime("InstructionsTime");
            proposalInfo.Approver = rdr.GetString("Approver");
            proposalInfo.ApproverOpinion = rdr.GetString("ApproverOpinion");
            proposalInfo.ApproveTime = rdr.GetDateTime("ApproveTime");

            // The stored integer is cast to GVProposalStatus; a C# enum cast doesn't check for a
            // defined member, so an unlisted value passes through as it is.
            proposalInfo.Status = (GVProposalStatus)rdr.GetInt32("Status");
            proposalInfo.IsPublic = rdr.GetBoolean("IsPublic");

            return proposalInfo;
        }
        /// <summary>
        /// Changes only the Status column of one proposal, without sending the full parameter set
        /// that Update passes to its procedure.
        /// </summary>
        public bool UpdateStatus(int proposalId, GVProposalStatus status)
        {
            Parameters param = new Parameters();
            param.AddInParameter("@ProposalId", DbType.Int32, proposalId);
            param.AddInParameter("@Status", DbType.Int32, status);
            return DBHelper.ExecuteSql("UPDATE PE_GV_Proposal SET Status = @Status WHERE ProposalId = @ProposalId", param);
        }
         /// <summary>
         /// Status is bound as a parameter, while the id list is normalised and placed as text in
         /// the IN clause.
         /// </summary>
         public bool BatchUpdateStatus(string arrayId, GVProposalStatus status)
         {
             Parameters param = new Parameters();
             param.AddInParameter("@Status", DbType.Int32, status);
             return DBHelper.ExecuteSql("UPDATE PE_GV_Proposal SET Status = @Status WHERE ProposalId IN (" + DBHelper.ToValidId(arrayId) + ")", param);
         }
         /// <summary>
         /// 根据用户名获取提案
         /// </summary>
         /// <param name="startRowIndexId">起始行索引id</param>
         /// <param name="maxNumberRows">读取的行数</param>
         /// <param name="userName">用户名</param>
         public IList<ProposalInfo> GetListByUseName(int startRowIndexId, int maxNumberRows, string userName)
         {
             StringBuilder filter = new StringBuilder("1=1");
             // A null user name becomes an empty string, and each single quote is doubled so the
             // name stays inside one SQL string literal: a'b becomes 'a''b'. Matching on Inputer
             // is by equality, not LIKE.
             filter.Append(" AND Inputer='" + (userName ?? string.Empty).Replace("'", "''") + "'");
             // Goes through the paging GetList, so afterwards the stored total counts this user's
             // proposals.
             return this.GetList(startRowIndexId, maxNumberRows, filter.ToString());
         }
    }
}
