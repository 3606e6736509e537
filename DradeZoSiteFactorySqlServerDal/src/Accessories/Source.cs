using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Accessories;

namespace DradeZo.SiteFactory.SqlServerDal.Accessories
{
    /// <summary>
    /// 来源（PE_Source）的数据访问
    /// </summary>
    public class Source : ISource
    {
        #region ISource 成员

        /// <summary>
        /// 是否有此名称且已审核的来源
        /// </summary>
        public bool ExistsPassedSource(string sourceName)
        {
            return DBHelper.ExistsSql("SELECT ID FROM PE_Source WHERE Name=@Name AND Passed=1", new Parameters("@Name", DbType.String, sourceName));
        }

        /// <summary>
        /// 已审核的来源中最常用的 topNum 个（固顶的在前）
        /// </summary>
        public IList<string> GetTopSources(int topNum)
        {
            IList<string> list = new List<string>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT TOP " + topNum + " Name FROM PE_Source WHERE Passed=1 ORDER BY OnTop DESC, Hits DESC, ID DESC"))
            {
                while (rdr.Read())
                {
                    list.Add(rdr.GetString("Name"));
                }
            }
            return list;
        }

        #endregion
    }
}
