/*
 * Stores and reads application-partner records in the PE_GV_ApplicationPartner table through
 * DBHelper and the Enterprise Library data block. Add and Update share one parameter builder, so
 * both send the same eight fields, and every read maps rows back through a single converter.
 * GetList saves the total row count reported by the paging procedure in an instance field.
 * GetTotalOfApplicationPartner only returns that field, so call it after GetList on the same
 * instance.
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
	public class ApplicationPartner : IApplicationPartner
	{
        /// <summary>
        /// Total row count from the most recent GetList call on this instance; it stays 0 until
        /// GetList has run.
        /// </summary>
        private int m_TotalOfApplicationPartner;


        /// <summary>
        /// Asks DBHelper for the largest Id in the table; Add uses it to pick the next key.
        /// </summary>
        private int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_GV_ApplicationPartner", "Id");
        }


		/// <summary>
		/// 增加记录
		/// </summary>
		/// <param name="applicationPartnerInfo">实体信息对象</param>
		/// <returns> 是否成功 </returns>
        public bool Add(ApplicationPartnerInfo applicationPartnerInfo)
		{
            // The new key is written into the caller's object before the insert, so after Add that
            // object carries the Id it was stored under. For example, a current maximum of 41
            // gives the new record 42.
            applicationPartnerInfo.Id = GetMaxId() + 1;
            return DBHelper.ExecuteProc("PR_GV_ApplicationPartner_Add", GetParameters(applicationPartnerInfo));
		}


		/// <summary>
		/// 更新记录
		/// </summary>
		/// <param name="applicationPartnerInfo">实体信息对象</param>
		/// <returns> 是否成功 </returns>
        public bool Update(ApplicationPartnerInfo applicationPartnerInfo)
		{
            // Sends the same parameter set as Add, including the object's existing Id, to the
            // update procedure; the Id is not recomputed here.
            return DBHelper.ExecuteProc("PR_GV_ApplicationPartner_Update", GetParameters(applicationPartnerInfo));
		}

        /// <summary>
        /// 根据Id，删除记录
        /// </summary>
        public bool Delete(int id)
        {
            // Removes only the row with this Id; the id is passed as a typed parameter, not placed
            // in the SQL text.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_ApplicationPartner WHERE Id = @Id", new Parameters("@Id", DbType.Int32, id));
        }
        /// <summary>
        /// Starts with an empty object but returns null when no row has the given Id, so callers
        /// must check for null.
        /// </summary>
        public ApplicationPartnerInfo GetApplicationPartnerById(int id)
        {
            ApplicationPartnerInfo applicationPartner = new ApplicationPartnerInfo();
            string cmdText = "SELECT * FROM PE_GV_ApplicationPartner WHERE Id=@Id";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(cmdText, new Parameters("@Id", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    applicationPartner = ApplicationPartnerFromrdr(rdr);
                }
                else
                {

                    applicationPartner = null;
                }
            }
            return applicationPartner;
        }

        public IList<ApplicationPartnerInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            // Fetches one page of rows, highest Id first and with no filter, through the shared
            // PR_Common_GetList procedure. The table, columns, sort and page window are all passed
            // to it as parameters.
            Database database = DatabaseFactory.CreateDatabase();
            IList<ApplicationPartnerInfo> applicationPartnerInfoList = new List<ApplicationPartnerInfo>();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "Id");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_ApplicationPartner");
            // @Total is an output parameter through which the procedure hands back its row count.
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);


            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    applicationPartnerInfoList.Add(ApplicationPartnerFromrdr(rdr));
                }
            }
            // Read only after the using block has disposed the reader, because a stored
            // procedure's output parameters are filled in once its result set is closed.
            m_TotalOfApplicationPartner = (int)database.GetParameterValue(dbCommand, "@Total");
            return applicationPartnerInfoList;
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        /// <returns> 总记录数 </returns>
        public int GetTotalOfApplicationPartner()
        {
            return m_TotalOfApplicationPartner;
        }


		/// <summary>
		/// Maps the entity's eight fields to procedure parameters by name; the add and update
		/// procedures must accept exactly these names.
		/// </summary>
		private static Parameters GetParameters(ApplicationPartnerInfo applicationPartnerInfo)
		{
			Parameters parms = new Parameters();
			
			parms.AddInParameter("@Id", DbType.Int32, applicationPartnerInfo.Id);
			parms.AddInParameter("@TaskId", DbType.Int32, applicationPartnerInfo.TaskId);
			parms.AddInParameter("@Reason", DbType.String, applicationPartnerInfo.Reason);
			parms.AddInParameter("@ApplyTime", DbType.DateTime, applicationPartnerInfo.ApplyTime);
            parms.AddInParameter("@IsApprove", DbType.Boolean, applicationPartnerInfo.IsApprove);
            parms.AddInParameter("@Approver", DbType.String, applicationPartnerInfo.Approver);
            parms.AddInParameter("@ApproveTime", DbType.DateTime, applicationPartnerInfo.ApproveTime);
            parms.AddInParameter("@DepartmentId", DbType.Int32, applicationPartnerInfo.DepartmentId);
			return parms;
		}


        /// <summary>
        /// 将SqlDataReader转换为ApplicationPartnerInfo类型对像
        /// </summary>
        /// <param name="rdr"> 连接或游标的读取器 </param>
        /// <returns> ApplicationPartnerInfo </returns>
        private static ApplicationPartnerInfo ApplicationPartnerFromrdr(NullableDataReader rdr)
		{
            // Reads each column by name, so the query must return all eight columns; both callers
            // select * from the table.
            ApplicationPartnerInfo applicationPartnerInfo = new ApplicationPartnerInfo();
           
			    applicationPartnerInfo.Id = rdr.GetInt32("Id");
			    applicationPartnerInfo.TaskId = rdr.GetInt32("TaskId");
			    applicationPartnerInfo.Reason = rdr.GetString("Reason");
			    applicationPartnerInfo.ApplyTime = rdr.GetDateTime("ApplyTime");
                applicationPartnerInfo.IsApprove = rdr.GetBoolean("IsApprove");
                applicationPartnerInfo.Approver = rdr.GetString("Approver");
                applicationPartnerInfo.ApproveTime = rdr.GetDateTime("ApproveTime");
                applicationPartnerInfo.DepartmentId = rdr.GetInt32("DepartmentId");
			return applicationPartnerInfo;
		}

		
	}
}
