using System.Collections.Generic;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Accessories;

namespace DradeZo.SiteFactory.SqlServerDal.Accessories
{
    /// <summary>
    /// 作者（PE_Author）的数据访问
    /// </summary>
    public class Author : IAuthor
    {
        #region IAuthor 成员

        /// <summary>
        /// 已审核的作者中最常用的 topNum 个（固顶的在前）
        /// </summary>
        public IList<string> GetTopAuthors(int topNum)
        {
            IList<string> list = new List<string>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT TOP " + topNum + " Name FROM PE_Author WHERE Passed=1 ORDER BY OnTop DESC, Hits DESC, ID DESC"))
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
