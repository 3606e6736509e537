using System.Collections.Generic;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Accessories;

namespace DradeZo.SiteFactory.SqlServerDal.Accessories
{
    /// <summary>
    /// 字符过滤和站内链接（PE_WordReplaceItem）的数据访问
    /// </summary>
    public class WordReplace : IWordReplace
    {
        #region IWordReplace 成员

        public IList<KeyValuePair<string, string>> GetFilterWords()
        {
            var list = new List<KeyValuePair<string, string>>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT SourceWord, TargetWord FROM PE_WordReplaceItem WHERE ReplaceType = 0 AND IsEnabled = 1 ORDER BY Priority DESC, ItemID"))
            {
                while (rdr.Read())
                {
                    list.Add(new KeyValuePair<string, string>(rdr.GetString("SourceWord"), rdr.GetString("TargetWord")));
                }
            }
            return list;
        }

        #endregion
    }
}
