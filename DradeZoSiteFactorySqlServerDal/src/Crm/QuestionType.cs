using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Crm
{
    /// <summary>
    /// 问题类型（PE_SC_QuestionType）的数据访问
    /// </summary>
    public class QuestionType : IQuestionType
    {
        #region IQuestionType 成员

        /// <summary>
        /// 添加问题类型
        /// </summary>
        public bool Add(string typeName)
        {
            Parameters parameters = new Parameters("@TypeID", DbType.Int32, DBHelper.GetMaxId("PE_SC_QuestionType", "TypeID") + 1);
            parameters.AddInParameter("@TypeName", DbType.String, typeName);
            return DBHelper.ExecuteSql("INSERT INTO PE_SC_QuestionType (TypeID, TypeName) VALUES (@TypeID, @TypeName)", parameters);
        }

        /// <summary>
        /// 修改问题类型名称
        /// </summary>
        public bool Update(int typeId, string typeName)
        {
            Parameters parameters = new Parameters("@TypeName", DbType.String, typeName);
            parameters.AddInParameter("@TypeID", DbType.Int32, typeId);
            return DBHelper.ExecuteSql("UPDATE PE_SC_QuestionType SET TypeName = @TypeName WHERE TypeID = @TypeID", parameters);
        }

        /// <summary>
        /// 删除问题类型及其分配
        /// </summary>
        public bool Delete(int typeId)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_SC_QuestionAllot WHERE TypeID = @TypeID DELETE FROM PE_SC_QuestionType WHERE TypeID = @TypeID", new Parameters("@TypeID", DbType.Int32, typeId));
        }

        /// <summary>
        /// 问题类型名称，没有时为空字符串
        /// </summary>
        public string GetTypeName(int typeId)
        {
            object name = DBHelper.ExecuteScalarSql("SELECT TypeName FROM PE_SC_QuestionType WHERE TypeID = @TypeID", new Parameters("@TypeID", DbType.Int32, typeId));
            return name == null ? string.Empty : name.ToString();
        }

        /// <summary>
        /// 全部问题类型
        /// </summary>
        public IList<QuestionTypeInfo> GetTypeList()
        {
            IList<QuestionTypeInfo> list = new List<QuestionTypeInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT TypeID, TypeName FROM PE_SC_QuestionType ORDER BY TypeID"))
            {
                while (rdr.Read())
                {
                    QuestionTypeInfo info = new QuestionTypeInfo();
                    info.TypeId = rdr.GetInt32("TypeID");
                    info.TypeName = rdr.GetString("TypeName");
                    list.Add(info);
                }
            }
            return list;
        }

        #endregion
    }
}
