using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Crm
{
    /// <summary>
    /// 问题类型分配给管理员（PE_SC_QuestionAllot）的数据访问；同一分配只记一次
    /// </summary>
    public class QuestionAllot : IQuestionAllot
    {
        /// <summary>
        /// 问题分配连同类型名称和管理员名的查询语句
        /// </summary>
        private const string SelectSql = "SELECT A.TypeID, A.AdminID, T.TypeName, M.AdminName FROM PE_SC_QuestionAllot A INNER JOIN PE_SC_QuestionType T ON T.TypeID = A.TypeID INNER JOIN PE_Admin M ON M.AdminID = A.AdminID";

        #region IQuestionAllot 成员

        /// <summary>
        /// 把问题类型分配给管理员（已分配时不重复）
        /// </summary>
        public bool Add(int typeId, int adminId)
        {
            Parameters parameters = new Parameters("@TypeID", DbType.Int32, typeId);
            parameters.AddInParameter("@AdminID", DbType.Int32, adminId);
            return DBHelper.ExecuteSql("IF NOT EXISTS (SELECT * FROM PE_SC_QuestionAllot WHERE TypeID = @TypeID AND AdminID = @AdminID) INSERT INTO PE_SC_QuestionAllot (TypeID, AdminID) VALUES (@TypeID, @AdminID)", parameters);
        }

        /// <summary>
        /// 取消分配
        /// </summary>
        public bool Delete(int typeId, int adminId)
        {
            Parameters parameters = new Parameters("@TypeID", DbType.Int32, typeId);
            parameters.AddInParameter("@AdminID", DbType.Int32, adminId);
            return DBHelper.ExecuteSql("DELETE FROM PE_SC_QuestionAllot WHERE TypeID = @TypeID AND AdminID = @AdminID", parameters);
        }

        /// <summary>
        /// 全部分配
        /// </summary>
        public IList<QuestionAllotInfo> GetList()
        {
            return GetList(SelectSql + " ORDER BY M.AdminName, A.TypeID", null);
        }

        /// <summary>
        /// 管理员的分配
        /// </summary>
        public IList<QuestionAllotInfo> GetListByAdminId(int adminId)
        {
            return GetList(SelectSql + " WHERE A.AdminID = @AdminID ORDER BY A.TypeID", new Parameters("@AdminID", DbType.Int32, adminId));
        }

        #endregion

        /// <summary>
        /// 执行查询，返回问题分配列表
        /// </summary>
        private static IList<QuestionAllotInfo> GetList(string strSql, Parameters parameters)
        {
            IList<QuestionAllotInfo> list = new List<QuestionAllotInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, parameters))
            {
                while (rdr.Read())
                {
                    QuestionAllotInfo info = new QuestionAllotInfo();
                    info.TypeId = rdr.GetInt32("TypeID");
                    info.AdminId = rdr.GetInt32("AdminID");
                    info.TypeName = rdr.GetString("TypeName");
                    info.AdminName = rdr.GetString("AdminName");
                    list.Add(info);
                }
            }
            return list;
        }
    }
}
