/*
 * Stores links between an interview and other items in PE_GV_InterviewRelationInfo, each row
 * holding GeneralId, ModelId and an InfoType enumeration value. GetParameters feeds the Add and
 * Update procedures, and GV_InterviewRelationInfoFromrdr builds objects from reader rows. The
 * paged GetList keeps its @Total output in an instance field, which GetTotalOfInterviewRelation
 * returns afterwards on the same instance.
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
    /// 访谈关联数据访问类
    /// </summary>
    public class InterviewRelation : IInterviewRelation
	{
		/// <summary>
		/// Count from the last paged GetList call, returned by GetTotalOfInterviewRelation; it
		/// stays 0 until GetList runs.
		/// </summary>
		private int m_TotalOfGV_InterviewRelationInfo;
		private static int GetNewId()
		{
            // The new key is the current RelationID maximum plus one, so a table topping out at 41
            // gives 42.
            return DBHelper.GetMaxId("PE_GV_InterviewRelationInfo", "RelationID") + 1;
		}

		public bool Add(InterviewRelationInfo interviewRelationInfo)
		{
			// The assigned RelationID is written back into the caller's object before the insert
			// procedure runs.
			interviewRelationInfo.RelationID = GetNewId();
            return DBHelper.ExecuteProc("PR_GV_InterviewRelationInfo_Add", GetParameters(interviewRelationInfo));
		}

		
		public bool Update(InterviewRelationInfo interviewRelationInfo)
		{
            return DBHelper.ExecuteProc("PR_GV_InterviewRelationInfo_Update", GetParameters(interviewRelationInfo));
		}
		
		/// <summary>
		/// The argument is an interview id, so every relation row of that interview is removed, not
		/// a single RelationID.
		/// </summary>
		public bool Delete(int interviewId)
		{
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_InterviewRelationInfo WHERE InterviewId = @InterviewId", new Parameters("@InterviewId", DbType.Int32, interviewId));
		}
		
		/// <summary>
		/// Removes only the link between one item and one interview; both ids must match, so the
		/// item's links to other interviews remain.
		/// </summary>
		public bool DeleteCorrelativeItem(int generalId, int interviewId)
		{
			Parameters parameters = new Parameters();
			parameters.AddInParameter("@GeneralId", DbType.Int32, generalId);
			parameters.AddInParameter("@InterviewId", DbType.Int32, interviewId);
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_InterviewRelationInfo WHERE GeneralId=@GeneralId AND InterviewId=@InterviewId", parameters);
		}

		public InterviewRelationInfo GetInterviewRelationById(int id)
		{
			InterviewRelationInfo interviewRelationInfo;
            // A missing RelationID yields an object built with the true constructor argument
            // rather than null.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_InterviewRelationInfo WHERE RelationID=@RelationID", new Parameters("@RelationID", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    interviewRelationInfo = GV_InterviewRelationInfoFromrdr(rdr);
                }
                else
                {
                    interviewRelationInfo = new InterviewRelationInfo(true);
                }
            }
            return interviewRelationInfo;
		}

        /// <summary>
        /// Filters on InterviewId and returns every relation of that interview; with no ORDER BY,
        /// the row order is up to the database.
        /// </summary>
        public IList<InterviewRelationInfo> GetInterviewRelatioListById(int interviewId)
        {
            IList<InterviewRelationInfo> InterviewRelationInfoArraylist = new List<InterviewRelationInfo>();
            Parameters parms = new Parameters();
            parms.AddInParameter("@InterviewId", DbType.Int32, interviewId);
            using (NullableDataReader rdr = DBHelper.ExecuteReader(CommandType.Text, "SELECT * FROM PE_GV_InterviewRelationInfo WHERE InterviewId=@InterviewId", parms))
            {
                while (rdr.Read())
                {
                    InterviewRelationInfoArraylist.Add(GV_InterviewRelationInfoFromrdr(rdr));
                }
            }
            return InterviewRelationInfoArraylist;
        }

        /// <summary>
        /// Pages through the whole table with an empty filter, sorted by RelationID descending;
        /// callers cannot narrow it to one interview here.
        /// </summary>
        public IList<InterviewRelationInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            IList<InterviewRelationInfo> InterviewRelationInfoArraylist = new List<InterviewRelationInfo>();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", System.Data.DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", System.Data.DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", System.Data.DbType.String, "RelationID");
            database.AddInParameter(dbCommand, "@StrColumn", System.Data.DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", System.Data.DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", System.Data.DbType.String, "");
            database.AddInParameter(dbCommand, "@TableName", System.Data.DbType.String, "PE_GV_InterviewRelationInfo");
            database.AddOutParameter(dbCommand, "@Total", System.Data.DbType.Int32, maxNumberRows);

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    InterviewRelationInfoArraylist.Add(GV_InterviewRelationInfoFromrdr(rdr));
                }
            }
            // Output parameters are filled only after the reader closes, so @Total is read once
            // the using block has ended.
            m_TotalOfGV_InterviewRelationInfo = (int)database.GetParameterValue(dbCommand, "@Total");
            return InterviewRelationInfoArraylist;
        }


        public int GetTotalOfInterviewRelation()
        {
            return m_TotalOfGV_InterviewRelationInfo;
        }

        /// <summary>
        /// InfoType is sent as DbType.Int32 and read back as an integer cast to
        /// GVInterviewRelationType, so stored numbers must match the enumeration's values.
        /// </summary>
        private static Parameters GetParameters(InterviewRelationInfo interviewRelationInfo)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@RelationID", DbType.Int32, interviewRelationInfo.RelationID);
            parms.AddInParameter("@InterviewId", DbType.Int32, interviewRelationInfo.InterviewId);
            parms.AddInParameter("@GeneralId", DbType.Int32, interviewRelationInfo.GeneralId);
            parms.AddInParameter("@ModelId", DbType.Int32, interviewRelationInfo.ModelId);
            parms.AddInParameter("@InfoType", DbType.Int32, interviewRelationInfo.InfoType);
            return parms;
        }

        private static InterviewRelationInfo GV_InterviewRelationInfoFromrdr(NullableDataReader rdr)
        {
            InterviewRelationInfo interviewRelationInfo = new InterviewRelationInfo();
			interviewRelationInfo.RelationID = rdr.GetInt32("RelationID");
			interviewRelationInfo.InterviewId = rdr.GetInt32("InterviewId");
			interviewRelationInfo.GeneralId = rdr.GetInt32("GeneralId");
			interviewRelationInfo.ModelId = rdr.GetInt32("ModelId");
			// A C# enum cast does not check range, so a stored number with no matching member
			// still converts without error.
			interviewRelationInfo.InfoType = (DradeZo.SiteFactory.Enumerations.GVInterviewRelationType)rdr.GetInt32("InfoType");
            return interviewRelationInfo;
        }
    }
}
