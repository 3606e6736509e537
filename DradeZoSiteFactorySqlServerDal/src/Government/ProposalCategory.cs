/*
 * Stores and reads proposal categories in PE_GV_ProposalCategory. Add gives each new row the
 * current CategoryId maximum plus one, and Add and Update share one two-field parameter set.
 * GetList pages through all categories with no filter via PR_Common_GetList. It keeps the total in
 * an instance field that GetTotalOfProposalCategory returns, so the total is current only after a
 * GetList call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.SiteFactory.Model.Government;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.Framework.Database;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
    /// <summary>
    /// 提案类别数据访问实现类
    /// </summary>
    public class ProposalCategory : IProposalCategory
    {
        /// <summary>
        /// 记录总数
        /// </summary>
        private int m_TotalOfProposalCategory;
        /// <summary>
        /// 获取Id最大值
        /// </summary>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_GV_ProposalCategory", "CategoryId");
        }

        /// <summary>
        /// 添加一条记录
        /// </summary>
        public bool Add(ProposalCategoryInfo proposalCategoryInfo)
        {
            // The id is written into the caller's object before the procedure runs; a maximum of 7
            // makes the new category 8.
            proposalCategoryInfo.CategoryId = GetMaxId() + 1;
            return DBHelper.ExecuteProc("PR_GV_ProposalCategory_Add", GetParameters(proposalCategoryInfo));
        }
        /// <summary>
        /// 修改一条记录
        /// </summary>
        public bool Update(ProposalCategoryInfo proposalCategoryInfo)
        {
            return DBHelper.ExecuteProc("PR_GV_ProposalCategory_Update", GetParameters(proposalCategoryInfo));
        }
        /// <summary>
        /// 删除一条记录
        /// </summary>
        public bool Delete(int id)
        {
            // Removes only the category row; proposals that carry this CategoryId are not touched
            // by this statement.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_ProposalCategory WHERE CategoryId = @CategoryId",
                new Parameters("@CategoryId", DbType.Int32, id));
        }
        /// <summary>
        /// 根据记录Id获取记录对象
        /// </summary>
        public ProposalCategoryInfo GetProposalCategoryById(int id)
        {
            Parameters param = new Parameters("@CategoryId", DbType.Int32, id);

            ProposalCategoryInfo proposalCategoryInfo = new ProposalCategoryInfo();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_ProposalCategory WHERE CategoryId=@CategoryId", param))
            {
                // An unknown id yields the object from the bool constructor, so null is never
                // returned.
                if (rdr.Read())
                {
                    proposalCategoryInfo = ProposalCategoryFromrdr(rdr);
                }
                else
                {
                    proposalCategoryInfo = new ProposalCategoryInfo(true);
                }
            }
            return proposalCategoryInfo;
        }
        /// <summary>
        /// 查询提案类别列表
        /// </summary>
        /// <param name="startRowIndexId">起始行索引id</param>
        /// <param name="maxNumberRows">读取的行数</param>
        public IList<ProposalCategoryInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            Database database = DatabaseFactory.CreateDatabase();

            IList<ProposalCategoryInfo> proposalCategoryList = new List<ProposalCategoryInfo>();

            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");

            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "CategoryId");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            // The filter is an empty string, so every category is counted and returned in pages
            // ordered by CategoryId descending.
            database.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_ProposalCategory");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    proposalCategoryList.Add(ProposalCategoryFromrdr(rdr));
                }
            }
            // Read after the reader is closed, because ADO.NET fills the output parameters of a
            // reader command only then.
            m_TotalOfProposalCategory = (int)database.GetParameterValue(dbCommand, "@Total");

            return proposalCategoryList;
        }
        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetTotalOfProposalCategory()
        {
            return m_TotalOfProposalCategory;
        }
        private static Parameters GetParameters(ProposalCategoryInfo proposalCategoryInfo)
        {
            Parameters param = new Parameters();
            param.AddInParameter("@CategoryId", DbType.Int32, proposalCategoryInfo.CategoryId);
            // Name is sent as DbType.StringFixedLength, while the meeting and proposal classes
            // send their text fields as DbType.String.
            param.AddInParameter("@Name", DbType.StringFixedLength, proposalCategoryInfo.Name);
            return param;
        }
        private static ProposalCategoryInfo ProposalCategoryFromrdr(NullableDataReader rdr)
        {
            ProposalCategoryInfo proposalCategoryInfo = new ProposalCategoryInfo();
            // Columns are read by name, so only CategoryId and Name are needed from the row.
            proposalCategoryInfo.CategoryId = rdr.GetInt32("CategoryId");
            proposalCategoryInfo.Name = rdr.GetString("Name");

            return proposalCategoryInfo;
        }
    }
}
