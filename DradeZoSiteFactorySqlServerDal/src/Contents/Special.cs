using System.Collections.Generic;
using System.Data;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Contents;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.SqlServerDal.Contents
{
    /// <summary>
    /// 数据访问类:专题（PE_Specials）、专题类别（PE_SpecialCategory）与专题中的内容（PE_SpecialInfos）
    /// </summary>
    public class Special : ISpecial
    {
        #region ISpecial 成员

        public SpecialInfo GetSpecialInfoById(int specialId)
        {
            IList<SpecialInfo> list = GetSpecialList("SELECT * FROM PE_Specials WHERE SpecialID = @SpecialID",
                new Parameters("@SpecialID", DbType.Int32, specialId));
            return list.Count > 0 ? list[0] : new SpecialInfo(true);
        }

        public SpecialCategoryInfo GetSpecialCategoryInfoById(int specialCategoryId)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_SpecialCategory WHERE SpecialCategoryID = @SpecialCategoryID",
                new Parameters("@SpecialCategoryID", DbType.Int32, specialCategoryId)))
            {
                if (!rdr.Read())
                {
                    return new SpecialCategoryInfo(true);
                }
                var info = new SpecialCategoryInfo();
                info.SpecialCategoryId = rdr.GetInt32("SpecialCategoryID");
                info.SpecialCategoryName = rdr.GetString("SpecialCategoryName");
                info.SpecialCategoryDir = rdr.GetString("SpecialCategoryDir");
                info.IsCreateHtml = rdr.GetBoolean("IsCreateHtml");
                info.PagePostfix = rdr.GetString("PagePostfix");
                info.OrderId = rdr.GetInt32("OrderID");
                info.Description = rdr.GetString("Description");
                return info;
            }
        }

        public IList<SpecialInfo> GetSpecialList()
        {
            return GetSpecialList("SELECT * FROM PE_Specials ORDER BY SpecialCategoryID, OrderID, SpecialID", new Parameters());
        }

        public string GetSpecialInfoIds(int generalId)
        {
            var ids = new StringBuilder();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT SpecialID FROM PE_SpecialInfos WHERE GeneralID = @GeneralID ORDER BY SpecialInfoID",
                new Parameters("@GeneralID", DbType.Int32, generalId)))
            {
                while (rdr.Read())
                {
                    StringHelper.AppendString(ids, rdr.GetInt32("SpecialID").ToString());
                }
            }
            return ids.ToString();
        }

        public bool AddContentToSpecialInfo(int generalId, int specialId)
        {
            var parameters = new Parameters("@GeneralID", DbType.Int32, generalId);
            parameters.AddInParameter("@SpecialID", DbType.Int32, specialId);
            if (DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_SpecialInfos WHERE GeneralID = @GeneralID AND SpecialID = @SpecialID", parameters))
            {
                return true;
            }
            parameters.AddInParameter("@SpecialInfoID", DbType.Int32, DBHelper.GetMaxId("PE_SpecialInfos", "SpecialInfoID") + 1);
            return DBHelper.ExecuteSql("INSERT INTO PE_SpecialInfos (SpecialInfoID, SpecialID, GeneralID) VALUES (@SpecialInfoID, @SpecialID, @GeneralID)", parameters);
        }

        #endregion

        #region 私有方法

        private static IList<SpecialInfo> GetSpecialList(string strSql, Parameters parameters)
        {
            IList<SpecialInfo> list = new List<SpecialInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, parameters))
            {
                while (rdr.Read())
                {
                    var info = new SpecialInfo();
                    info.SpecialId = rdr.GetInt32("SpecialID");
                    info.SpecialName = rdr.GetString("SpecialName");
                    info.SpecialCategoryId = rdr.GetInt32("SpecialCategoryID");
                    info.SpecialDir = rdr.GetString("SpecialDir");
                    info.SpecialIdentifier = rdr.GetString("SpecialIdentifier");
                    info.OrderId = rdr.GetInt32("OrderID");
                    info.IsCreateListPage = rdr.GetBoolean("IsCreateListPage");
                    info.ListPageSavePathType = (ListPagePathType)rdr.GetInt32("ListPageSavePathType");
                    info.ListPagePostfix = rdr.GetString("ListPagePostfix");
                    info.Description = rdr.GetString("Description");
                    list.Add(info);
                }
            }
            return list;
        }

        #endregion
    }
}
