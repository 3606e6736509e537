/*
 * Stores and reads rows of the PE_GV_ProposalEvaluation table using DBHelper calls and Enterprise
 * Library database commands. Add, Update and GetProposalEvaluationById pass data through
 * GetParameters and ProposalEvaluationFromrdr, which cover the same nine columns. The paged
 * GetList overloads all end in one private method that calls the shared PR_Common_GetList
 * procedure. That method saves the procedure's total row count in a field, so
 * GetTotalOfProposalEvaluation reports the count from the last paged call made on the same
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
    public class ProposalEvaluation : IProposalEvaluation
    {
        private int m_TotalOfProposalEvaluation;

        private int GetMaxId()
		{
			return DBHelper.GetMaxId("PE_GV_ProposalEvaluation", "Id");
		}

		public bool Add(ProposalEvaluationInfo proposalEvaluationInfo)
		{
            // The new Id is written back into the caller's object before the parameters are built,
            // so the caller can see the assigned key afterwards. For example, a largest Id of 12
            // gives 13.
            proposalEvaluationInfo.Id = GetMaxId() + 1;
            Parameters parameters = GetParameters(proposalEvaluationInfo);
            return DBHelper.ExecuteProc("PR_GV_ProposalEvaluation_Add", parameters);
		}

        public bool Update(ProposalEvaluationInfo proposalEvaluationInfo)
		{
			Parameters parameters = GetParameters(proposalEvaluationInfo);
			return DBHelper.ExecuteProc("PR_GV_ProposalEvaluation_Update", parameters);
		}

        public bool UpdateStatus(int id, int status)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@Id", DbType.Int32, id);
            parameters.AddInParameter("@Status", DbType.Int32, status);
            string cmdText = "UPDATE PE_GV_ProposalEvaluation SET Status = @Status WHERE Id = @Id";
            return DBHelper.ExecuteSql(cmdText, parameters);
        }

        public bool UpdateStatus(string ids, int status)
        {
            // The id list is passed through DBHelper.ToValidId and placed straight into the IN
            // clause. Only the status travels as a parameter.
            return DBHelper.ExecuteSql("UPDATE PE_GV_ProposalEvaluation SET Status = @Status WHERE Id IN(" + DBHelper.ToValidId(ids) + ")", new Parameters("@Status", DbType.Int32, status));
        }

        public bool Delete(int id)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@Id", DbType.Int32, id);
            string cmdText = "DELETE FROM PE_GV_ProposalEvaluation WHERE Id = @Id";
            return DBHelper.ExecuteSql(cmdText, parameters);
        }

        public bool Delete(string ids)
        {
            // A null or empty ids string returns false at once, because the && stops before any
            // SQL is sent.
            return !string.IsNullOrEmpty(ids) && DBHelper.ExecuteSql($"DELETE FROM PE_GV_ProposalEvaluation WHERE Id IN({DBHelper.ToValidId(ids)})");
        }

        public ProposalEvaluationInfo GetProposalEvaluationById(int id)
		{
            var info = new ProposalEvaluationInfo();
            var parameters = new Parameters("@Id", DbType.Int32, id);
            using (var rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_ProposalEvaluation WHERE Id=@Id", parameters))
            {
                // When no row matches, the method returns null. The object created above is thrown
                // away in both cases.
                info = rdr.Read() ? ProposalEvaluationFromrdr(rdr) : null;
            }
            return info;
		}

        public IList<ProposalEvaluationInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            return GetList(startRowIndexId, maxNumberRows, string.Empty);
        }

        public IList<ProposalEvaluationInfo> GetList(int startRowIndexId, int maxNumberRows, int proposalId)
        {
            // A proposalId of zero or less means no filter. A proposalId of 5 becomes the filter
            // text "ProposalId = 5".
            return proposalId > 0 ? GetList(startRowIndexId, maxNumberRows, "ProposalId = " + proposalId) : GetList(startRowIndexId, maxNumberRows, string.Empty);
        }

        /// <summary>
        /// The filter is a raw WHERE fragment handed to PR_Common_GetList. Rows come back sorted by
        /// Id, newest first.
        /// </summary>
        private IList<ProposalEvaluationInfo> GetList(int startRowIndexId, int maxNumberRows, string filter)
		{
            var db = DatabaseFactory.CreateDatabase();
            IList<ProposalEvaluationInfo> result = new List<ProposalEvaluationInfo>();
            var dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "Id");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_ProposalEvaluation");
            // An output parameter of a data reader command is filled only after the reader is
            // closed. That is why the total is read after the using block.
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (var rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    result.Add(ProposalEvaluationFromrdr(rdr));
                }
            }
            m_TotalOfProposalEvaluation = (int)db.GetParameterValue(dbCommand, "@Total");
            return result;
		}

        public int GetTotalOfProposalEvaluation()
        {
            return m_TotalOfProposalEvaluation;
        }

        /// <summary>
        /// Id is included so that the same parameter set serves both the Add and Update procedures.
        /// </summary>
        private static Parameters GetParameters(ProposalEvaluationInfo proposalEvaluationInfo)
        {
            var parameters = new Parameters();
            parameters.AddInParameter("@Id", DbType.Int32, proposalEvaluationInfo.Id);
            parameters.AddInParameter("@ProposalId", DbType.Int32, proposalEvaluationInfo.ProposalId);
            parameters.AddInParameter("@Content", DbType.String, proposalEvaluationInfo.Content);
            parameters.AddInParameter("@Marks", DbType.Int32, proposalEvaluationInfo.Marks);
            parameters.AddInParameter("@UserName", DbType.String, proposalEvaluationInfo.UserName);
            parameters.AddInParameter("@CreateTime", DbType.DateTime, proposalEvaluationInfo.CreateTime);
            parameters.AddInParameter("@IP", DbType.String, proposalEvaluationInfo.IP);
            parameters.AddInParameter("@EvaluationType", DbType.Int32, proposalEvaluationInfo.EvaluationType);
            parameters.AddInParameter("@Status", DbType.Int32, proposalEvaluationInfo.Status);
            return parameters;
        }

        private static ProposalEvaluationInfo ProposalEvaluationFromrdr(NullableDataReader rdr)
        {
            var info = new ProposalEvaluationInfo();
            info.Id = rdr.GetInt32("Id");
            info.ProposalId = rdr.GetInt32("ProposalId");
            info.Content = rdr.GetString("Content");
            info.Marks = rdr.GetInt32("Marks");
            info.UserName = rdr.GetString("UserName");
            info.CreateTime = rdr.GetDateTime("CreateTime");
            info.IP = rdr.GetString("IP");
            info.EvaluationType = rdr.GetInt32("EvaluationType");
            info.Status = rdr.GetInt32("Status");
            return info;
        }

        public IList<ProposalEvaluationInfo> GetListByUserName(string userName, int startRowIndexId, int maxNumberRows)
        {
            var filter = new System.Text.StringBuilder("1=1");
            // A null userName is treated as an empty string. Single quotes are doubled so the
            // value stays inside the SQL literal, for example a'b becomes a''b. The "1=1" start
            // lets further AND clauses be added.
            filter.Append(" AND UserName='" + (userName ?? string.Empty).Replace("'", "''") + "'");
            return GetList(startRowIndexId, maxNumberRows, filter.ToString());
        }
    }
}
