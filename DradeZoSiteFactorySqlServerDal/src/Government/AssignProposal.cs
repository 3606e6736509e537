/*
 * Manages assignments of proposals to departments in PE_GV_AssignProposal, and removes the reply
 * letters, task progress and task distribution rows tied to an assignment. Searches are built in
 * two steps. A keyword or date query first collects matching AssignId values, which become an
 * "AssignId IN (...)" clause. That clause is then combined with other conditions into one filter
 * string for the shared paging procedure. The paging call stores the total row count in an
 * instance field read by GetTotalOfAssignProposal, so that value reflects whichever list overload
 * ran last.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.SiteFactory.Model.Government;
using DradeZo.Framework.Database;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
	public class AssignProposal : IAssignProposal
	{
        /// <summary>
        /// Total from the last paged query on this instance; every list overload ends in the
        /// filter-taking GetList, which sets it.
        /// </summary>
        private int m_TotalOfAssignProposal;


        /// <summary>
        /// Largest AssignId in the table; Add takes one more than this as the new key.
        /// </summary>
        private int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_GV_AssignProposal", "AssignId");
        }


		/// <summary>
		/// 增加记录
		/// </summary>
		/// <param name="assignProposalInfo">实体信息对象</param>
		/// <returns> 是否成功 </returns>
        public bool Add(AssignProposalInfo assignProposalInfo)
		{
            // The computed key is stored in the caller's object before the insert, e.g. a maximum
            // of 12 gives AssignId 13.
            assignProposalInfo.AssignId = GetMaxId() + 1;
            return DBHelper.ExecuteProc("PR_GV_AssignProposal_Add", GetParameters(assignProposalInfo));
		}


		/// <summary>
		/// 更新记录
		/// </summary>
		/// <param name="assignProposalInfo">实体信息对象</param>
		/// <returns> 是否成功 </returns>
        public bool Update(AssignProposalInfo assignProposalInfo)
		{
            return DBHelper.ExecuteProc("PR_GV_AssignProposal_Update", GetParameters(assignProposalInfo));
		}

        /// <summary>
        /// 根据Id，删除记录
        /// </summary>
        public bool Delete(int id)
        {
            // Deletes the reply letters, task progress and task distribution rows that share this
            // assignment's ProposalId and DepartmentId, then deletes the assignment itself. The
            // assignment row must go last: each earlier statement finds its ProposalId and
            // DepartmentId by a subquery on PE_GV_AssignProposal, and once that row is gone those
            // subqueries match nothing.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_ReplyLetter WHERE ProposalId IN (SELECT ProposalId FROM PE_GV_AssignProposal WHERE AssignId = @AssignId) AND DepartmentId IN (SELECT DepartmentId FROM PE_GV_AssignProposal WHERE AssignId=@AssignId);DELETE FROM PE_GV_TaskProgress WHERE ProposalId IN (SELECT ProposalId FROM PE_GV_AssignProposal WHERE AssignId = @AssignId) AND DepartmentId IN (SELECT DepartmentId FROM PE_GV_AssignProposal WHERE AssignId=@AssignId);DELETE FROM PE_GV_DistributeTasks WHERE ProposalId IN (SELECT ProposalId FROM PE_GV_AssignProposal WHERE AssignId = @AssignId) AND DepartmentId IN (SELECT DepartmentId FROM PE_GV_AssignProposal WHERE AssignId=@AssignId);DELETE FROM PE_GV_AssignProposal WHERE AssignId = @AssignId;", new Parameters("@AssignId", DbType.Int32, id));
        }
       
        /// <summary>
        /// 批量删除记录
        /// </summary>
        /// <param name="arrayId">id列表(如:"1,2,5")</param>
        public bool Delete(string arrayId)
        {
            // Batch form of the same cascade for a comma-separated id list such as "1,2,5", passed
            // through DBHelper.ToValidId before being placed in the SQL text. Here a child row is
            // deleted when its ProposalId belongs to any listed assignment and its DepartmentId
            // belongs to any listed assignment, which need not be the same one. The assignment
            // rows are again deleted last.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_ReplyLetter WHERE ProposalId IN (SELECT ProposalId FROM PE_GV_AssignProposal WHERE AssignId IN("
                + DBHelper.ToValidId(arrayId) + ")) AND DepartmentId IN (SELECT DepartmentId FROM PE_GV_AssignProposal WHERE AssignId IN("
                + DBHelper.ToValidId(arrayId) + "));DELETE FROM PE_GV_TaskProgress WHERE ProposalId IN (SELECT ProposalId FROM PE_GV_AssignProposal WHERE AssignId IN("
                + DBHelper.ToValidId(arrayId) + ")) AND DepartmentId IN (SELECT DepartmentId FROM PE_GV_AssignProposal WHERE AssignId IN("
                + DBHelper.ToValidId(arrayId) + "));DELETE FROM PE_GV_DistributeTasks WHERE ProposalId IN (SELECT ProposalId FROM PE_GV_AssignProposal " +
                " WHERE AssignId IN(" + DBHelper.ToValidId(arrayId) + ")) AND DepartmentId IN (SELECT DepartmentId FROM PE_GV_AssignProposal WHERE AssignId IN(" +
                DBHelper.ToValidId(arrayId)  + "));DELETE FROM PE_GV_AssignProposal WHERE AssignId IN(" + DBHelper.ToValidId(arrayId)  + ");");
        }
        /// <summary>
        /// 根据提案Id，删除分派记录
        /// </summary>
        public bool DeleteByProposalId(int proposalId)
        {
            // Removes every assignment of the proposal but, unlike Delete, leaves the dependent
            // reply, progress and distribution rows in place.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_AssignProposal WHERE ProposalId = @ProposalId", new Parameters("@ProposalId", DbType.Int32, proposalId));
        }
        /// <summary>
        /// Returns null when no assignment has this AssignId.
        /// </summary>
        public AssignProposalInfo GetAssignProposalById(int id)
        {
            AssignProposalInfo assignProposal = new AssignProposalInfo();
            string cmdText = "SELECT * FROM PE_GV_AssignProposal WHERE AssignId=@AssignId";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(cmdText, new Parameters("@AssignId", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    assignProposal = AssignProposalFromrdr(rdr);
                }
                else
                {

                    assignProposal = null;
                }
            }
            return assignProposal;
        }

        /// <summary>
        /// 根据部门Id列表获取提案Id列表用于筛选
        /// </summary>
        public string GetProposalIdListByDepartmentId(string departmentIdList)
        {
            StringBuilder proposalIdList = new StringBuilder();
            // Normalises the department list with ToValidId. An empty result or a lone "0" means
            // no departments, and the method then returns an empty string without querying.
            string valiDepartmentIdList = DBHelper.ToValidId(departmentIdList);
            if (string.IsNullOrEmpty(valiDepartmentIdList) || string.Compare(valiDepartmentIdList,"0",StringComparison.OrdinalIgnoreCase)==0)
            {
                return proposalIdList.ToString();
            }

            IList<AssignProposalInfo> assignProposalInfoList = new List<AssignProposalInfo>();
            // The validated list is placed directly in the IN clause rather than bound as a
            // parameter.
            string sqlString = string.Format("SELECT * FROM PE_GV_AssignProposal WHERE DepartmentId in ({0})", valiDepartmentIdList);
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sqlString))
            {
                while (rdr.Read())
                {
                    assignProposalInfoList.Add(AssignProposalFromrdr(rdr));
                }
            }
            // Joins the ProposalId of every matching assignment with commas and keeps duplicates.
            // For example, assignments of proposal 4 to two listed departments plus one of
            // proposal 7 give "4,7,4" in reader order.
            foreach (var assignProposalInfo in assignProposalInfoList)
            {
                if (proposalIdList.Length > 0)
                {
                    proposalIdList.Append(",").Append(assignProposalInfo.ProposalId.ToString());
                }
                else
                {
                    proposalIdList.Append(assignProposalInfo.ProposalId.ToString());
                }

            }

            return proposalIdList.ToString();
        }

        public IList<AssignProposalInfo> GetList(int startRowIndexId, int maxNumberRows, string filter)
        {
            Database database = DatabaseFactory.CreateDatabase();
            IList<AssignProposalInfo> assignProposalInfoList = new List<AssignProposalInfo>();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "AssignId");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_AssignProposal");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);


            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    assignProposalInfoList.Add(AssignProposalFromrdr(rdr));
                }
            }
            // Read after the reader is disposed, since output parameters are filled only once the
            // result set is closed.
            m_TotalOfAssignProposal = (int)database.GetParameterValue(dbCommand, "@Total");
            return assignProposalInfoList;
        }

        public IList<AssignProposalInfo> GetListByProposalId(int startRowIndexId, int maxNumberRows, int proposalId)
        {
            // Builds a plain condition such as " ProposalId = 8" from the integer and pages with
            // it.
            string filter = string.Format(" ProposalId = {0}", proposalId);
            return GetList(startRowIndexId, maxNumberRows,filter);
        }

        /// <summary>
        /// A searchType of -1 skips the search; 1 matches proposal titles, 2 matches department
        /// names, 3 matches a Timelimit window, and any other value adds nothing. Each search case
        /// first resolves to an AssignId list through GetAssignIdFilter, with the keyword bound as
        /// a parameter.
        /// </summary>
        public IList<AssignProposalInfo> GetList(int startRowIndexId, int maxNumberRows,int searchType, string searchKeyword
                                                 ,string startTime,string endTime, int proposalId)
        {
            // Starting from 1=1 lets every later condition be appended with a leading AND.
            StringBuilder filter = new StringBuilder("1=1");
            if (searchType!=-1)
            {
                switch(searchType)
                {
                    case 1:
                        // A null keyword becomes empty, so the pattern reduces to '%%' and matches
                        // every non-null title.
                        filter.Append(" AND " + GetAssignIdFilter("SELECT AssignId FROM PE_GV_AssignProposal WHERE ProposalId IN (SELECT P.ProposalId FROM PE_GV_Proposal AS P WHERE P.ProposalTitle LIKE '%' + @SearchKeyword + '%')",
                            new Parameters("@SearchKeyword", DbType.String, searchKeyword ?? string.Empty)));
                        break;
                    case 2:
                        filter.Append(" AND " + GetAssignIdFilter("SELECT AssignId FROM PE_GV_AssignProposal WHERE DepartmentId IN (SELECT D.DepartmentId FROM PE_GV_Department AS D WHERE D.DepartmentName LIKE '%' + @SearchKeyword + '%')",
                            new Parameters("@SearchKeyword", DbType.String, searchKeyword ?? string.Empty)));
                        break;
                    case 3:
                        // The date filter applies only when both bounds are given; otherwise case
                        // 3 leaves the filter unchanged.
                        if (!string.IsNullOrEmpty(startTime) && !string.IsNullOrEmpty(endTime))
                        {
                          Parameters timeParms = new Parameters();
                          timeParms.AddInParameter("@StartTime", DbType.String, startTime);
                          timeParms.AddInParameter("@EndTime", DbType.String, endTime);
                          // DATEADD with zero days turns the string parameters into dates. Both
                          // bounds are exclusive, so a Timelimit equal to either bound does not
                          // match.
                          filter.Append(" AND " + GetAssignIdFilter("SELECT AssignId FROM PE_GV_AssignProposal WHERE (DATEADD(dd, 0, @StartTime)) < Timelimit AND (DATEADD(dd, 0, @EndTime)) > Timelimit", timeParms));  
                        }
                        
                        break;
                }
            }
           
            

            // A positive proposalId narrows the result further. With a department search, it gives
            // for example "1=1 AND AssignId IN (5,9) AND ProposalId =3".
            if (proposalId>0)
            {
                filter.Append(" AND ProposalId =" + proposalId);
            }
            return GetList(startRowIndexId, maxNumberRows, filter.ToString());
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        /// <returns> 总记录数 </returns>
        public int GetTotalOfAssignProposal()
        {
            // Returns 0 before any GetList call on this instance.
            return m_TotalOfAssignProposal;
        }

        /// <summary>
        /// Runs the given id query and turns its AssignId column into a filter clause, e.g. rows 5
        /// and 9 give "AssignId IN (5,9)". When nothing matches it returns "1=0", so the outer list
        /// comes back empty. The alternatives would be an empty IN (), which SQL Server rejects, or
        /// no condition at all, which would list everything.
        /// </summary>
        private static string GetAssignIdFilter(string sqlString, Parameters parms)
        {
            StringBuilder assignIdList = new StringBuilder();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sqlString, parms))
            {
                while (rdr.Read())
                {
                    if (assignIdList.Length > 0)
                    {
                        assignIdList.Append(",");
                    }
                    assignIdList.Append(rdr.GetInt32("AssignId").ToString());
                }
            }
            return assignIdList.Length > 0 ? "AssignId IN (" + assignIdList.ToString() + ")" : "1=0";
        }


		/// <summary>
		/// Maps the eight entity fields to the add and update procedure parameters by name.
		/// </summary>
		private static Parameters GetParameters(AssignProposalInfo assignProposalInfo)
		{
			Parameters parms = new Parameters();
			
			parms.AddInParameter("@AssignId", DbType.Int32, assignProposalInfo.AssignId);
			parms.AddInParameter("@ProposalId", DbType.Int32, assignProposalInfo.ProposalId);
			parms.AddInParameter("@AssignIdType", DbType.Int32, assignProposalInfo.AssignIdType);
			parms.AddInParameter("@UndertakeTime", DbType.DateTime, assignProposalInfo.UndertakeTime);
			parms.AddInParameter("@Timelimit", DbType.DateTime, assignProposalInfo.Timelimit);
			parms.AddInParameter("@DepartmentId", DbType.Int32, assignProposalInfo.DepartmentId);
			parms.AddInParameter("@IsFinish", DbType.Boolean, assignProposalInfo.IsFinish);
			parms.AddInParameter("@FinishTime", DbType.DateTime, assignProposalInfo.FinishTime);
			return parms;
		}


        /// <summary>
        /// 将SqlDataReader转换为AssignProposalInfo类型对像
        /// </summary>
        /// <param name="rdr"> 连接或游标的读取器 </param>
        /// <returns> AssignProposalInfo </returns>
        private static AssignProposalInfo AssignProposalFromrdr(NullableDataReader rdr)
		{
            // Reads all eight columns by name; every caller selects * so each column is present.
            AssignProposalInfo assignProposalInfo = new AssignProposalInfo();
           
			    assignProposalInfo.AssignId = rdr.GetInt32("AssignId");
			    assignProposalInfo.ProposalId = rdr.GetInt32("ProposalId");
			    assignProposalInfo.AssignIdType = rdr.GetInt32("AssignIdType");
			    assignProposalInfo.UndertakeTime = rdr.GetDateTime("UndertakeTime");
			    assignProposalInfo.Timelimit = rdr.GetDateTime("Timelimit");
			    assignProposalInfo.DepartmentId = rdr.GetInt32("DepartmentId");
			    assignProposalInfo.IsFinish = rdr.GetBoolean("IsFinish");
			    assignProposalInfo.FinishTime = rdr.GetDateTime("FinishTime");
			return assignProposalInfo;
		}

		
        /// <summary>
        /// 更改办理状态
        /// </summary>
        public bool UpdateStatus(int assignId, bool isFinish)
        {
            // Changes only IsFinish for one assignment; no other column or table is touched.
            Parameters parms = new Parameters();
            parms.AddInParameter("@AssignId", DbType.Int32, assignId);
            parms.AddInParameter("@IsFinish", DbType.Boolean, isFinish);
            return DBHelper.ExecuteSql("UPDATE PE_GV_AssignProposal SET IsFinish = @IsFinish WHERE AssignId = @AssignId", parms);
        }

        /// <summary>
        /// 批量更改办理状态
        /// </summary>
        public bool BatchUpdateStatus(string arrayId, bool isFinish)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@IsFinish", DbType.Boolean, isFinish);
            // Batch version: the validated id list goes into the IN clause, while the flag stays a
            // bound parameter.
            return DBHelper.ExecuteSql("UPDATE PE_GV_AssignProposal SET IsFinish = @IsFinish WHERE AssignId IN (" + DBHelper.ToValidId(arrayId) + ")", parms);
        }

        /// <summary>
        /// 根据提案Id,判断是否存在承办方
        /// </summary>
        public bool IsExistContractorsBy(int proposalId)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@ProposalId", DbType.Int32, proposalId);
            // Counts assignments of type 1 for the proposal and passes that count query to
            // DBHelper.ExistsSql for the yes/no result.
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_GV_AssignProposal WHERE AssignIdType=1 AND ProposalId=@ProposalId",parms);
        }
	}
}
