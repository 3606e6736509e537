/*
 * Keeps the PE_GV_Proposer table, whose rows link a ProposalId to a CommitteeId. ProposalId serves
 * as the lookup key, but it is not unique per row. GetProposerById returns every row that has the
 * given ProposalId, and Delete removes all of them together. GetList pages through the table with
 * PR_Common_GetList and stores the total in m_TotalOfProposer, which GetTotalOfProposer then
 * returns. GetParameters and ProposerFromrdr cover the same two columns.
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
    public class Proposer : IProposer
    {
        /// <summary>
        /// Total from the last GetList call on this instance. It is zero before any call.
        /// </summary>
        private int m_TotalOfProposer;

        private int GetMaxId()
		{
			// The maximum is taken over ProposalId, because this table has no separate numeric key
			// mapped here.
			return DBHelper.GetMaxId("PE_GV_Proposer", "ProposalId");
		}

		public bool Add(ProposerInfo proposerInfo)
		{
            // A ProposalId that the caller left unset (zero or less) is replaced with one above the
            // largest in the table (largest 7 gives 8).
            if (proposerInfo.ProposalId <= 0)
            {
                proposerInfo.ProposalId = GetMaxId() + 1;
            }
            Parameters parameters = GetParameters(proposerInfo);
            return DBHelper.ExecuteProc("PR_GV_Proposer_Add", parameters);
		}

        public bool Update(ProposerInfo proposerInfo)
		{
			// Both columns are sent, including ProposalId. The Update procedure receives no other
			// key.
			Parameters parameters = GetParameters(proposerInfo);
			return DBHelper.ExecuteProc("PR_GV_Proposer_Update", parameters);
		}

        public bool Delete(int id)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ProposalId", DbType.Int32, id);
            // Every committee link for this ProposalId is removed, not a single row.
            string cmdText = "DELETE FROM PE_GV_Proposer WHERE ProposalId = @ProposalId";
            return DBHelper.ExecuteSql(cmdText, parameters);
        }

        /// <summary>
        /// The result is a list because one ProposalId can match several rows. It is empty, not
        /// null, when nothing matches.
        /// </summary>
        public IList<ProposerInfo> GetProposerById(int id)
		{
            var info = new List<ProposerInfo>();
            var parameters = new Parameters("@ProposalId", DbType.Int32, id);
            using (var rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_Proposer WHERE ProposalId=@ProposalId", parameters))
            {
                while (rdr.Read())
                {
                    info.Add(ProposerFromrdr(rdr));
                }
            }
            return info;
		}

        public IList<ProposerInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            var db = DatabaseFactory.CreateDatabase();
            IList<ProposerInfo> result = new List<ProposerInfo>();
            var dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ProposerID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_Proposer");
            // The size value given here is the parameter size. The real count is written by the
            // procedure.
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (var rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    result.Add(ProposerFromrdr(rdr));
                }
            }
            // The output value is read only after the reader has been disposed, since only then
            // are output parameters filled.
            m_TotalOfProposer = (int)db.GetParameterValue(dbCommand, "@Total");
            return result;
		}

        public int GetTotalOfProposer()
        {
            return m_TotalOfProposer;
        }

        /// <summary>
        /// Only the two table columns are mapped.
        /// </summary>
        private static Parameters GetParameters(ProposerInfo proposerInfo)
        {
            var parameters = new Parameters();
            parameters.AddInParameter("@ProposalId", DbType.Int32, proposerInfo.ProposalId);
            parameters.AddInParameter("@CommitteeId", DbType.Int32, proposerInfo.CommitteeId);
            return parameters;
        }

        private static ProposerInfo ProposerFromrdr(NullableDataReader rdr)
        {
            var info = new ProposerInfo();
            info.ProposalId = rdr.GetInt32("ProposalId");
            info.CommitteeId = rdr.GetInt32("CommitteeId");
            return info;
        }
    }
}
