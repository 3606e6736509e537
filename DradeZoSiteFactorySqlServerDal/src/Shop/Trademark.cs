using System.Collections.Generic;
using System.Data;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.SqlServerDal.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    /// <summary>
    /// 品牌（PE_Trademark）的数据访问
    /// </summary>
    public class Trademark : ITrademark
    {
        #region ITrademark 成员

        /// <summary>
        /// 添加品牌，读回标识列的新ID
        /// </summary>
        public bool Add(TrademarkInfo trademarkInfo)
        {
            const string sql = "INSERT INTO PE_Trademark (TrademarkType, ProducerID, TrademarkName, TrademarkPhoto, TrademarkIntro, Passed, OnTop, IsElite, Hits) "
                + "VALUES (@TrademarkType, @ProducerID, @TrademarkName, @TrademarkPhoto, @TrademarkIntro, @Passed, @OnTop, @IsElite, @Hits); SELECT @@IDENTITY";
            trademarkInfo.TrademarkId = DataConverter.CLng(DBHelper.ExecuteScalarSql(sql, GetParameters(trademarkInfo)));
            return trademarkInfo.TrademarkId > 0;
        }

        /// <summary>
        /// 修改品牌的资料（审核、固顶与点击数不变）
        /// </summary>
        public bool Update(TrademarkInfo trademarkInfo)
        {
            const string sql = "UPDATE PE_Trademark SET TrademarkType = @TrademarkType, ProducerID = @ProducerID, TrademarkName = @TrademarkName, TrademarkPhoto = @TrademarkPhoto, "
                + "TrademarkIntro = @TrademarkIntro, IsElite = @IsElite WHERE TrademarkID = @TrademarkID";
            return DBHelper.ExecuteSql(sql, GetParameters(trademarkInfo));
        }

        /// <summary>
        /// 删除品牌，ID以逗号分隔
        /// </summary>
        public bool Delete(string trademarkIds)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_Trademark WHERE TrademarkID IN (" + DBHelper.ToValidId(trademarkIds) + ")");
        }

        /// <summary>
        /// 设置或取消审核
        /// </summary>
        public bool SetPassed(int trademarkId, bool passed)
        {
            return SetFlag("Passed", trademarkId, passed);
        }

        /// <summary>
        /// 设置或取消固顶
        /// </summary>
        public bool SetOnTop(int trademarkId, bool onTop)
        {
            return SetFlag("OnTop", trademarkId, onTop);
        }

        /// <summary>
        /// 设置或取消推荐
        /// </summary>
        public bool SetElite(int trademarkId, bool elite)
        {
            return SetFlag("IsElite", trademarkId, elite);
        }

        /// <summary>
        /// 是否已有此名称的品牌
        /// </summary>
        public bool TrademarkNameExists(string trademarkName)
        {
            return DBHelper.ExistsSql("SELECT TrademarkID FROM PE_Trademark WHERE TrademarkName = @TrademarkName", new Parameters("@TrademarkName", DbType.String, trademarkName));
        }

        /// <summary>
        /// 按ID取得品牌，没有时 IsNull 为 true
        /// </summary>
        public TrademarkInfo GetTrademarkById(int trademarkId)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_Trademark WHERE TrademarkID = @TrademarkID", new Parameters("@TrademarkID", DbType.Int32, trademarkId)))
            {
                if (rdr.Read())
                {
                    return TrademarkFromrdr(rdr);
                }
            }
            return new TrademarkInfo(true);
        }

        /// <summary>
        /// 厂商的已审核品牌
        /// </summary>
        public IList<TrademarkInfo> GetList(int producerId)
        {
            int total;
            return PagedQuery.GetList("SELECT * FROM PE_Trademark WHERE Passed = 1 AND ProducerID = @ProducerID ORDER BY OnTop DESC, TrademarkID DESC",
                new Parameters("@ProducerID", DbType.Int32, producerId), 0, 0, TrademarkFromrdr, out total);
        }

        /// <summary>
        /// 按厂商名称取得其已审核品牌
        /// </summary>
        public IList<TrademarkInfo> GetList(string producerName)
        {
            int total;
            return PagedQuery.GetList("SELECT T.* FROM PE_Trademark T INNER JOIN PE_Producer P ON T.ProducerID = P.ProducerID WHERE T.Passed = 1 AND P.ProducerName = @ProducerName ORDER BY T.OnTop DESC, T.TrademarkID DESC",
                new Parameters("@ProducerName", DbType.String, producerName), 0, 0, TrademarkFromrdr, out total);
        }

        /// <summary>
        /// 品牌列表（固顶的在前，新的在前）
        /// </summary>
        public IList<TrademarkInfo> GetList(int startRowIndexId, int maxNumberRows, string field, string keyword, string trademarkType, bool onlyPassed)
        {
            Parameters parameters = new Parameters();
            string sql = "SELECT * FROM PE_Trademark WHERE " + GetFilter(parameters, field, keyword, trademarkType, onlyPassed) + " ORDER BY OnTop DESC, TrademarkID DESC";
            int total;
            return PagedQuery.GetList(sql, parameters, startRowIndexId, maxNumberRows, TrademarkFromrdr, out total);
        }

        /// <summary>
        /// 符合 GetList 条件的品牌数
        /// </summary>
        public int GetTotalOfTrademark(string field, string keyword, string trademarkType, bool onlyPassed)
        {
            Parameters parameters = new Parameters();
            return DataConverter.CLng(DBHelper.ExecuteScalarSql("SELECT COUNT(*) FROM PE_Trademark WHERE " + GetFilter(parameters, field, keyword, trademarkType, onlyPassed), parameters));
        }

        /// <summary>
        /// 点击数最多的 num 个已审核品牌的名称，以“|”分隔
        /// </summary>
        public string GetStrArrayTrademark(int num)
        {
            StringBuilder names = new StringBuilder();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT TOP " + num + " TrademarkName FROM PE_Trademark WHERE Passed = 1 ORDER BY Hits DESC, TrademarkID DESC"))
            {
                while (rdr.Read())
                {
                    names.Append(rdr.GetString("TrademarkName")).Append('|');
                }
            }
            return names.ToString();
        }

        #endregion

        /// <summary>
        /// 列表的查询条件，值作为参数
        /// </summary>
        private static string GetFilter(Parameters parameters, string field, string keyword, string trademarkType, bool onlyPassed)
        {
            StringBuilder filter = new StringBuilder("1 = 1");
            if (field == "TrademarkName" && !string.IsNullOrEmpty(keyword))
            {
                filter.Append(" AND TrademarkName LIKE @Keyword");
                parameters.AddInParameter("@Keyword", DbType.String, "%" + keyword + "%");
            }
            if (!string.IsNullOrEmpty(trademarkType))
            {
                filter.Append(" AND TrademarkType = @TrademarkType");
                parameters.AddInParameter("@TrademarkType", DbType.Int32, DataConverter.CLng(trademarkType));
            }
            if (onlyPassed)
            {
                filter.Append(" AND Passed = 1");
            }
            return filter.ToString();
        }

        /// <summary>
        /// 设置品牌的一个标志列
        /// </summary>
        private static bool SetFlag(string column, int trademarkId, bool value)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@Value", DbType.Boolean, value);
            parameters.AddInParameter("@TrademarkID", DbType.Int32, trademarkId);
            return DBHelper.ExecuteSql("UPDATE PE_Trademark SET " + column + " = @Value WHERE TrademarkID = @TrademarkID", parameters);
        }

        /// <summary>
        /// 品牌的各列作为参数
        /// </summary>
        private static Parameters GetParameters(TrademarkInfo trademarkInfo)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@TrademarkID", DbType.Int32, trademarkInfo.TrademarkId);
            parameters.AddInParameter("@TrademarkType", DbType.Int32, trademarkInfo.TrademarkType);
            parameters.AddInParameter("@ProducerID", DbType.Int32, trademarkInfo.ProducerId);
            parameters.AddInParameter("@TrademarkName", DbType.String, trademarkInfo.TrademarkName);
            parameters.AddInParameter("@TrademarkPhoto", DbType.String, trademarkInfo.TrademarkPhoto);
            parameters.AddInParameter("@TrademarkIntro", DbType.String, trademarkInfo.TrademarkIntro);
            parameters.AddInParameter("@Passed", DbType.Boolean, trademarkInfo.Passed);
            parameters.AddInParameter("@OnTop", DbType.Boolean, trademarkInfo.OnTop);
            parameters.AddInParameter("@IsElite", DbType.Boolean, trademarkInfo.IsElite);
            parameters.AddInParameter("@Hits", DbType.Int32, trademarkInfo.Hits);
            return parameters;
        }

        /// <summary>
        /// 由读取器的当前行生成品牌
        /// </summary>
        private static TrademarkInfo TrademarkFromrdr(NullableDataReader rdr)
        {
            TrademarkInfo trademarkInfo = new TrademarkInfo();
            trademarkInfo.TrademarkId = rdr.GetInt32("TrademarkID");
            trademarkInfo.TrademarkType = rdr.GetInt32("TrademarkType");
            trademarkInfo.ProducerId = rdr.GetInt32("ProducerID");
            trademarkInfo.TrademarkName = rdr.GetString("TrademarkName");
            trademarkInfo.TrademarkPhoto = rdr.GetString("TrademarkPhoto");
            trademarkInfo.TrademarkIntro = rdr.GetString("TrademarkIntro");
            trademarkInfo.Passed = rdr.GetBoolean("Passed");
            trademarkInfo.OnTop = rdr.GetBoolean("OnTop");
            trademarkInfo.IsElite = rdr.GetBoolean("IsElite");
            trademarkInfo.Hits = rdr.GetInt32("Hits");
            return trademarkInfo;
        }
    }
}
