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
        private const string SelectSql = "SELECT A.TypeID, A.AdminID, T.TypeName, M.AdminName FROM PE_SC_QuestionAllot A INNER JOIN PE_SC_QuestionType T ON T.TypeID = A.TypeID INNER JOIN PE_Admin M ON M.AdminID = A.AdminID";

        #region IQuestionAllot 成员

        public bool Add(int typeId, int adminId)
        {
            Parameters parameters = new Parameters("@TypeID", DbType.Int32, typeId);
            parameters.AddInParameter("@AdminID", DbType.Int32, adminId);
            return DBHelper.ExecuteSql("IF NOT EXISTS (SELECT * FROM PE_SC_QuestionAllot WHERE TypeID = @TypeID AND AdminID = @AdminID) INSERT INTO PE_SC_QuestionAllot (TypeID, AdminID) VALUES (@TypeID, @AdminID)", parameters);
        }

        public bool Delete(int typeId, int adminId)
        {
            Parameters parameters = new Parameters("@TypeID", DbType.Int32, typeId);
            parameters.AddInParameter("@AdminID", DbType.Int32, adminId);
            return DBHelper.ExecuteSql("DELETE FROM PE_SC_QuestionAllot WHERE TypeID = @TypeID AND AdminID = @AdminID", parameters);
        }

        public IList<QuestionAllotInfo> GetList()
        {
            return GetList(SelectSql + " ORDER BY M.AdminName, A.TypeID", null);
        }

        public IList<QuestionAllotInfo> GetListByAdminId(int adminId)
        {
            return GetList(SelectSql + " WHERE A.AdminID = @AdminID ORDER BY A.TypeID", new Parameters("@AdminID", DbType.Int32, adminId));
        }

        #endregion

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
