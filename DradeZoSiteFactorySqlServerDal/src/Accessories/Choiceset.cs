using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.SqlServerDal.Accessories
{
    /// <summary>
    /// 数据字典（PE_Dictionary）的数据访问
    /// </summary>
    public class Choiceset : IChoiceset
    {
        #region IChoiceset 成员

        /// <summary>
        /// 所有选项集
        /// </summary>
        public IList<ChoicesetInfo> GetChoicesetList()
        {
            IList<ChoicesetInfo> list = new List<ChoicesetInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_Dictionary ORDER BY FieldID"))
            {
                while (rdr.Read())
                {
                    list.Add(ChoicesetFromrdr(rdr));
                }
            }
            return list;
        }

        /// <summary>
        /// 某表某字段的选项集，没有时 IsNull 为 true
        /// </summary>
        public ChoicesetInfo GetChoicesetByName(string tableName, string fieldName)
        {
            Parameters parms = new Parameters("@TableName", DbType.String, tableName);
            parms.AddInParameter("@FieldName", DbType.String, fieldName);
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_Dictionary WHERE TableName=@TableName AND FieldName=@FieldName", parms))
            {
                if (rdr.Read())
                {
                    return ChoicesetFromrdr(rdr);
                }
            }
            return new ChoicesetInfo(true);
        }

        #endregion

        private static ChoicesetInfo ChoicesetFromrdr(NullableDataReader rdr)
        {
            ChoicesetInfo info = new ChoicesetInfo();
            info.FieldId = rdr.GetInt32("FieldID");
            info.Title = rdr.GetString("Title");
            info.TableName = rdr.GetString("TableName");
            info.FieldName = rdr.GetString("FieldName");
            info.FieldValue = rdr.GetString("FieldValue");
            return info;
        }
    }
}
