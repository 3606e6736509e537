using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.SqlServerDal.Accessories
{
    /// <summary>
    /// 关键字（PE_Keywords）及关键字与信息的关系（PE_KeywordRelationShip）的数据访问
    /// </summary>
    public class Keywords : IKeywords
    {
        private int m_TotalOfKeyword;

        #region IKeywords 成员

        /// <summary>
        /// 添加关键字
        /// </summary>
        public bool Add(KeywordInfo keywordInfo)
        {
            Parameters parms = new Parameters("@KeywordText", DbType.String, keywordInfo.KeywordText);
            parms.AddInParameter("@KeywordType", DbType.Int32, keywordInfo.KeywordType);
            parms.AddInParameter("@Priority", DbType.Int32, keywordInfo.Priority);
            parms.AddInParameter("@Hits", DbType.Int32, keywordInfo.Hits);
            parms.AddInParameter("@LastUseTime", DbType.DateTime, keywordInfo.LastUseTime == DateTime.MinValue ? DateTime.Now : keywordInfo.LastUseTime);
            parms.AddInParameter("@QuoteTimes", DbType.Int32, keywordInfo.QuoteTimes);
            return DBHelper.ExecuteSql("INSERT INTO PE_Keywords(KeywordText, KeywordType, Priority, Hits, LastUseTime, QuoteTimes) VALUES(@KeywordText, @KeywordType, @Priority, @Hits, @LastUseTime, @QuoteTimes)", parms);
        }

        /// <summary>
        /// 关键字是否已有
        /// </summary>
        public bool Exists(string keywordText)
        {
            return DBHelper.ExistsSql("SELECT KeywordID FROM PE_Keywords WHERE KeywordText=@KeywordText", new Parameters("@KeywordText", DbType.String, keywordText));
        }

        /// <summary>
        /// 关键字的引用次数加上 times
        /// </summary>
        public bool UpdateQuoteTimes(string keywordText, int times)
        {
            Parameters parms = new Parameters("@KeywordText", DbType.String, keywordText);
            parms.AddInParameter("@Times", DbType.Int32, times);
            parms.AddInParameter("@LastUseTime", DbType.DateTime, DateTime.Now);
            return DBHelper.ExecuteSql("UPDATE PE_Keywords SET QuoteTimes=QuoteTimes+@Times, LastUseTime=@LastUseTime WHERE KeywordText=@KeywordText", parms);
        }

        /// <summary>
        /// 按关键字取得，没有时 IsNull 为 true
        /// </summary>
        public KeywordInfo GetKeywordByKeywordName(string keywordText)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_Keywords WHERE KeywordText=@KeywordText", new Parameters("@KeywordText", DbType.String, keywordText)))
            {
                if (rdr.Read())
                {
                    return KeywordFromrdr(rdr);
                }
            }
            return new KeywordInfo(true);
        }

        /// <summary>
        /// 记下关键字与信息的关系
        /// </summary>
        public bool AddToKeyworRelationShip(int keywordId, int generalId)
        {
            Parameters parms = new Parameters("@KeywordID", DbType.Int32, keywordId);
            parms.AddInParameter("@GeneralID", DbType.Int32, generalId);
            if (DBHelper.ExistsSql("SELECT KeywordID FROM PE_KeywordRelationShip WHERE KeywordID=@KeywordID AND GeneralID=@GeneralID", parms))
            {
                return true;
            }
            return DBHelper.ExecuteSql("INSERT INTO PE_KeywordRelationShip(KeywordID, GeneralID) VALUES(@KeywordID, @GeneralID)", parms);
        }

        /// <summary>
        /// 分页取得关键字：searchType 为 2 时只取含 keyword 的；listType 为 2 时按引用次数倒序，否则按ID倒序
        /// </summary>
        public IList<KeywordInfo> GetList(int startRowIndexId, int maxNumberRows, int searchType, string keyword, int listType)
        {
            string filter = "";
            if (searchType == 2 && !string.IsNullOrEmpty(keyword))
            {
                filter = "KeywordText LIKE '%" + DBHelper.FilterBadChar(keyword).Replace("'", "''") + "%'";
            }
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("PR_Common_GetListBySortColumn");
            db.AddInParameter(command, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(command, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(command, "@SortColumn", DbType.String, listType == 2 ? "QuoteTimes" : "KeywordID");
            db.AddInParameter(command, "@PrimaryColumn", DbType.String, "KeywordID");
            db.AddInParameter(command, "@SortColumnDbType", DbType.String, "int");
            db.AddInParameter(command, "@StrColumn", DbType.String, "*");
            db.AddInParameter(command, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(command, "@Filter", DbType.String, filter);
            db.AddInParameter(command, "@TableName", DbType.String, "PE_Keywords");
            db.AddOutParameter(command, "@Total", DbType.Int32, 0);
            IList<KeywordInfo> list = new List<KeywordInfo>();
            using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (rdr.Read())
                {
                    list.Add(KeywordFromrdr(rdr));
                }
            }
            m_TotalOfKeyword = (int)db.GetParameterValue(command, "@Total");
            return list;
        }

        /// <summary>
        /// 上一次 GetList 的关键字总数
        /// </summary>
        public int GetTotalOfKeyword()
        {
            return m_TotalOfKeyword;
        }

        /// <summary>
        /// 最常用的 topNum 个关键字
        /// </summary>
        public IList<string> GetTopKeywords(int topNum)
        {
            IList<string> list = new List<string>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT TOP " + topNum + " KeywordText FROM PE_Keywords ORDER BY Priority DESC, QuoteTimes DESC, KeywordID DESC"))
            {
                while (rdr.Read())
                {
                    list.Add(rdr.GetString("KeywordText"));
                }
            }
            return list;
        }

        #endregion

        private static KeywordInfo KeywordFromrdr(NullableDataReader rdr)
        {
            KeywordInfo info = new KeywordInfo();
            info.KeywordId = rdr.GetInt32("KeywordID");
            info.KeywordText = rdr.GetString("KeywordText");
            info.KeywordType = rdr.GetInt32("KeywordType");
            info.Priority = rdr.GetInt32("Priority");
            info.Hits = rdr.GetInt32("Hits");
            info.LastUseTime = rdr.GetNullableDateTime("LastUseTime") ?? DateTime.MinValue;
            info.QuoteTimes = rdr.GetInt32("QuoteTimes");
            return info;
        }
    }
}
