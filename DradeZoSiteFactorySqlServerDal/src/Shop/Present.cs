using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.SqlServerDal.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    /// <summary>
    /// 促销商品与积分商品（PE_Present）的数据访问
    /// </summary>
    public class Present : IPresent
    {
        /// <summary>
        /// 上一次 GetPresentList 或 GetCreditProductList 分页查询的记录总数
        /// </summary>
        private int m_PresentTotal;

        #region IPresent 成员

        /// <summary>
        /// 添加商品，ID 取最大ID加一
        /// </summary>
        public bool AddPresent(PresentInfo presentInfo)
        {
            presentInfo.PresentId = DBHelper.GetMaxId("PE_Present", "PresentID") + 1;
            return DBHelper.ExecuteSql("INSERT INTO PE_Present (PresentID, PresentName, PresentNum, PresentType, Unit, Weight, Price, Price_Market, NeedCredits, Stocks, AlarmNum, OrderNum, "
                + "BuyTimes, StocksProject, ProductCharacter, CreditProductProperty, ServiceTerm, ServiceTermUnit, DownloadUrl, Remark, PresentPic, PresentThumb, PresentIntro, PresentExplain, InputTime) "
                + "VALUES (@PresentID, @PresentName, @PresentNum, @PresentType, @Unit, @Weight, @Price, @Price_Market, @NeedCredits, @Stocks, @AlarmNum, @OrderNum, @BuyTimes, @StocksProject, "
                + "@ProductCharacter, @CreditProductProperty, @ServiceTerm, @ServiceTermUnit, @DownloadUrl, @Remark, @PresentPic, @PresentThumb, @PresentIntro, @PresentExplain, @InputTime)", GetParameters(presentInfo));
        }

        /// <summary>
        /// 修改商品（库存与销售数不变）
        /// </summary>
        public bool UpdatePressent(PresentInfo presentInfo)
        {
            return DBHelper.ExecuteSql("UPDATE PE_Present SET PresentName = @PresentName, PresentNum = @PresentNum, PresentType = @PresentType, Unit = @Unit, Weight = @Weight, Price = @Price, "
                + "Price_Market = @Price_Market, NeedCredits = @NeedCredits, AlarmNum = @AlarmNum, StocksProject = @StocksProject, ProductCharacter = @ProductCharacter, "
                + "CreditProductProperty = @CreditProductProperty, ServiceTerm = @ServiceTerm, ServiceTermUnit = @ServiceTermUnit, DownloadUrl = @DownloadUrl, Remark = @Remark, "
                + "PresentPic = @PresentPic, PresentThumb = @PresentThumb, PresentIntro = @PresentIntro, PresentExplain = @PresentExplain WHERE PresentID = @PresentID", GetParameters(presentInfo));
        }

        /// <summary>
        /// 删除商品，ID以逗号分隔
        /// </summary>
        public bool DeletePresents(string presentIds)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_Present WHERE PresentID IN (" + DBHelper.ToValidId(presentIds) + ")");
        }

        /// <summary>
        /// 是否已有此编号的商品
        /// </summary>
        public bool CheckSamePresentNum(string presentNum)
        {
            return DBHelper.ExistsSql("SELECT PresentID FROM PE_Present WHERE PresentNum = @PresentNum", new Parameters("@PresentNum", DbType.String, presentNum));
        }

        /// <summary>
        /// 按ID取得商品，没有时 IsNull 为 true
        /// </summary>
        public PresentInfo GetPresentById(int presentId)
        {
            return GetPresent("SELECT * FROM PE_Present WHERE PresentID = @PresentID", new Parameters("@PresentID", DbType.Int32, presentId));
        }

        /// <summary>
        /// 按编号取得商品，没有时 IsNull 为 true
        /// </summary>
        public PresentInfo GetPresentByPresentNum(string presentNum)
        {
            return GetPresent("SELECT * FROM PE_Present WHERE PresentNum = @PresentNum", new Parameters("@PresentNum", DbType.String, presentNum));
        }

        /// <summary>
        /// 按ID取得商品，ID以逗号分隔
        /// </summary>
        public IList<PresentInfo> GetPresentList(string presentIds)
        {
            int total;
            return PagedQuery.GetList("SELECT * FROM PE_Present WHERE PresentID IN (" + DBHelper.ToValidId(presentIds) + ") ORDER BY PresentID", new Parameters(), 0, 0, PresentFromrdr, out total);
        }

        /// <summary>
        /// 商品列表（新的在前），记下总数
        /// </summary>
        public IList<PresentInfo> GetPresentList(int startRowIndexId, int maxNumberRows, int searchType, string keyword)
        {
            Parameters parameters = new Parameters();
            StringBuilder sql = new StringBuilder("SELECT * FROM PE_Present WHERE 1 = 1");
            if (searchType == 1)
            {
                sql.Append(" AND PresentType = ").Append((int)PresentType.Present);
            }
            if (!string.IsNullOrEmpty(keyword))
            {
                sql.Append(" AND PresentName LIKE @Keyword");
                parameters.AddInParameter("@Keyword", DbType.String, "%" + keyword + "%");
            }
            sql.Append(" ORDER BY PresentID DESC");
            return PagedQuery.GetList(sql.ToString(), parameters, startRowIndexId, maxNumberRows, PresentFromrdr, out m_PresentTotal);
        }

        /// <summary>
        /// 上一次 GetPresentList 或 GetCreditProductList 分页查询的记录总数
        /// </summary>
        public int GetPresentTotal()
        {
            return m_PresentTotal;
        }

        /// <summary>
        /// 一类商品的列表，新的在前
        /// </summary>
        public IList<PresentInfo> GetList(int startRowIndexId, int maxNumberRows, int presentType)
        {
            int total;
            return PagedQuery.GetList("SELECT * FROM PE_Present WHERE PresentType = @PresentType ORDER BY PresentID DESC", new Parameters("@PresentType", DbType.Int32, presentType),
                startRowIndexId, maxNumberRows, PresentFromrdr, out total);
        }

        /// <summary>
        /// 一类商品的数量
        /// </summary>
        public int GetTotalOfPresent(int presentType)
        {
            return DataConverter.CLng(DBHelper.ExecuteScalarSql("SELECT COUNT(*) FROM PE_Present WHERE PresentType = @PresentType", new Parameters("@PresentType", DbType.Int32, presentType)));
        }

        /// <summary>
        /// 有库存的积分商品，新的在前，记下总数
        /// </summary>
        public IList<PresentInfo> GetCreditProductList(int startRowIndexId, int maxNumberRows)
        {
            return PagedQuery.GetList("SELECT * FROM PE_Present WHERE PresentType = @PresentType AND Stocks > 0 ORDER BY PresentID DESC",
                new Parameters("@PresentType", DbType.Int32, (int)PresentType.CreditProduct), startRowIndexId, maxNumberRows, PresentFromrdr, out m_PresentTotal);
        }

        /// <summary>
        /// 库存增加 num（可为负）
        /// </summary>
        public bool AddStocks(int presentId, int num)
        {
            return AddTo("Stocks", presentId, num);
        }

        /// <summary>
        /// 已订购数量增加 num（可为负）
        /// </summary>
        public bool AddOrderNum(int presentId, int num)
        {
            return AddTo("OrderNum", presentId, num);
        }

        /// <summary>
        /// 已售出次数增加 num（可为负）
        /// </summary>
        public bool UpdateBuyTimes(int presentId, int num)
        {
            return AddTo("BuyTimes", presentId, num);
        }

        #endregion

        /// <summary>
        /// 商品的一个数量列增加 num
        /// </summary>
        private static bool AddTo(string column, int presentId, int num)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@Num", DbType.Int32, num);
            parameters.AddInParameter("@PresentID", DbType.Int32, presentId);
            return DBHelper.ExecuteSql("UPDATE PE_Present SET " + column + " = ISNULL(" + column + ", 0) + @Num WHERE PresentID = @PresentID", parameters);
        }

        /// <summary>
        /// 查询所得的第一个商品，没有时 IsNull 为 true
        /// </summary>
        private static PresentInfo GetPresent(string sql, Parameters parameters)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, parameters))
            {
                if (rdr.Read())
                {
                    return PresentFromrdr(rdr);
                }
            }
            return new PresentInfo(true);
        }

        /// <summary>
        /// 商品的各列作为参数
        /// </summary>
        private static Parameters GetParameters(PresentInfo presentInfo)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@PresentID", DbType.Int32, presentInfo.PresentId);
            parameters.AddInParameter("@PresentName", DbType.String, presentInfo.PresentName);
            parameters.AddInParameter("@PresentNum", DbType.String, presentInfo.PresentNum);
            parameters.AddInParameter("@PresentType", DbType.Int32, (int)presentInfo.PresentType);
            parameters.AddInParameter("@Unit", DbType.String, presentInfo.Unit);
            parameters.AddInParameter("@Weight", DbType.Double, presentInfo.Weight);
            parameters.AddInParameter("@Price", DbType.Currency, presentInfo.Price);
            parameters.AddInParameter("@Price_Market", DbType.Currency, presentInfo.PriceMarket);
            parameters.AddInParameter("@NeedCredits", DbType.Int32, presentInfo.NeedCredits);
            parameters.AddInParameter("@Stocks", DbType.Int32, presentInfo.Stocks);
            parameters.AddInParameter("@AlarmNum", DbType.Int32, presentInfo.AlarmNum);
            parameters.AddInParameter("@OrderNum", DbType.Int32, presentInfo.OrderNum);
            parameters.AddInParameter("@BuyTimes", DbType.Int32, presentInfo.BuyTimes);
            parameters.AddInParameter("@StocksProject", DbType.Int32, (int)presentInfo.StocksProject);
            parameters.AddInParameter("@ProductCharacter", DbType.Int32, (int)presentInfo.ProductCharacter);
            parameters.AddInParameter("@CreditProductProperty", DbType.Int32, (int)presentInfo.CreditProductProperty);
            parameters.AddInParameter("@ServiceTerm", DbType.Int32, presentInfo.ServiceTerm);
            parameters.AddInParameter("@ServiceTermUnit", DbType.Int32, (int)presentInfo.ServiceTermUnit);
            parameters.AddInParameter("@DownloadUrl", DbType.String, presentInfo.DownloadUrl);
            parameters.AddInParameter("@Remark", DbType.String, presentInfo.Remark);
            parameters.AddInParameter("@PresentPic", DbType.String, presentInfo.PresentPic);
            parameters.AddInParameter("@PresentThumb", DbType.String, presentInfo.PresentThumb);
            parameters.AddInParameter("@PresentIntro", DbType.String, presentInfo.PresentIntro);
            parameters.AddInParameter("@PresentExplain", DbType.String, presentInfo.PresentExplain);
            parameters.AddInParameter("@InputTime", DbType.DateTime, presentInfo.InputTime == DateTime.MinValue ? DateTime.Now : presentInfo.InputTime);
            return parameters;
        }

        /// <summary>
        /// 由读取器的当前行生成商品
        /// </summary>
        private static PresentInfo PresentFromrdr(NullableDataReader rdr)
        {
            PresentInfo presentInfo = new PresentInfo();
            presentInfo.PresentId = rdr.GetInt32("PresentID");
            presentInfo.PresentName = rdr.GetString("PresentName");
            presentInfo.PresentNum = rdr.GetString("PresentNum");
            presentInfo.PresentType = (PresentType)rdr.GetInt32("PresentType");
            presentInfo.Unit = rdr.GetString("Unit");
            presentInfo.Weight = (double)rdr.GetDecimal("Weight");
            presentInfo.Price = rdr.GetDecimal("Price");
            presentInfo.PriceMarket = rdr.GetDecimal("Price_Market");
            presentInfo.NeedCredits = rdr.GetInt32("NeedCredits");
            presentInfo.Stocks = rdr.GetInt32("Stocks");
            presentInfo.AlarmNum = rdr.GetInt32("AlarmNum");
            presentInfo.OrderNum = rdr.GetInt32("OrderNum");
            presentInfo.BuyTimes = rdr.GetInt32("BuyTimes");
            presentInfo.StocksProject = (StocksProject)rdr.GetInt32("StocksProject");
            presentInfo.ProductCharacter = (ProductCharacter)rdr.GetInt32("ProductCharacter");
            presentInfo.CreditProductProperty = (CreditProductProperty)rdr.GetInt32("CreditProductProperty");
            presentInfo.ServiceTerm = rdr.GetInt32("ServiceTerm");
            presentInfo.ServiceTermUnit = (ServiceTermUnit)rdr.GetInt32("ServiceTermUnit");
            presentInfo.DownloadUrl = rdr.GetString("DownloadUrl");
            presentInfo.Remark = rdr.GetString("Remark");
            presentInfo.PresentPic = rdr.GetString("PresentPic");
            presentInfo.PresentThumb = rdr.GetString("PresentThumb");
            presentInfo.PresentIntro = rdr.GetString("PresentIntro");
            presentInfo.PresentExplain = rdr.GetString("PresentExplain");
            presentInfo.InputTime = rdr.GetDateTime("InputTime");
            return presentInfo;
        }
    }
}
