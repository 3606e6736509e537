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
    /// 出入库单（PE_Stock）的数据访问
    /// </summary>
    public class StockManage : IStockManage
    {
        #region IStockManage 成员

        /// <summary>
        /// 添加出入库单（ID 由调用者给出）
        /// </summary>
        public bool Add(StockInfo stockInfo)
        {
            return DBHelper.ExecuteSql("INSERT INTO PE_Stock (StockID, StockNum, InputTime, Inputer, StockType, Remark) VALUES (@StockID, @StockNum, @InputTime, @Inputer, @StockType, @Remark)",
                GetParameters(stockInfo));
        }

        /// <summary>
        /// 修改出入库单的录入者、时间和备注
        /// </summary>
        public bool Update(StockInfo stockInfo)
        {
            return DBHelper.ExecuteSql("UPDATE PE_Stock SET InputTime = @InputTime, Inputer = @Inputer, Remark = @Remark WHERE StockID = @StockID", GetParameters(stockInfo));
        }

        /// <summary>
        /// 删除出入库单及其商品，ID以逗号分隔
        /// </summary>
        public bool Delete(string stockIds)
        {
            string ids = DBHelper.ToValidId(stockIds);
            DBHelper.ExecuteSql("DELETE FROM PE_StockItem WHERE StockID IN (" + ids + ")");
            return DBHelper.ExecuteSql("DELETE FROM PE_Stock WHERE StockID IN (" + ids + ")");
        }

        /// <summary>
        /// 按ID取得出入库单，没有时 IsNull 为 true
        /// </summary>
        public StockInfo GetStockInfoById(int stockId)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_Stock WHERE StockID = @StockID", new Parameters("@StockID", DbType.Int32, stockId)))
            {
                if (rdr.Read())
                {
                    return StockFromrdr(rdr);
                }
            }
            return new StockInfo(true);
        }

        /// <summary>
        /// 最大的单据ID
        /// </summary>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_Stock", "StockID");
        }

        /// <summary>
        /// 出入库单列表，新的在前
        /// </summary>
        public IList<StockInfo> GetList(int startRowIndexId, int maxNumberRows, int searchType, string keyword)
        {
            Parameters parameters = new Parameters();
            string sql = "SELECT * FROM PE_Stock WHERE " + GetFilter(parameters, searchType, keyword) + " ORDER BY StockID DESC";
            int total;
            return PagedQuery.GetList(sql, parameters, startRowIndexId, maxNumberRows, StockFromrdr, out total);
        }

        /// <summary>
        /// 符合 GetList 条件的单据数
        /// </summary>
        public int GetTotalOfStock(int searchType, string keyword)
        {
            Parameters parameters = new Parameters();
            return DataConverter.CLng(DBHelper.ExecuteScalarSql("SELECT COUNT(*) FROM PE_Stock WHERE " + GetFilter(parameters, searchType, keyword), parameters));
        }

        #endregion

        /// <summary>
        /// 列表的查询条件：1 入库单（含退货入库），2 出库单，3 单据编号含关键字
        /// </summary>
        private static string GetFilter(Parameters parameters, int searchType, string keyword)
        {
            StringBuilder filter = new StringBuilder("1 = 1");
            switch (searchType)
            {
                case 1:
                    filter.Append(" AND StockType <> ").Append((int)StockType.Shipment);
                    break;
                case 2:
                    filter.Append(" AND StockType = ").Append((int)StockType.Shipment);
                    break;
                case 3:
                    filter.Append(" AND StockNum LIKE @Keyword");
                    parameters.AddInParameter("@Keyword", DbType.String, "%" + keyword + "%");
                    break;
            }
            return filter.ToString();
        }

        /// <summary>
        /// 出入库单的各列作为参数
        /// </summary>
        private static Parameters GetParameters(StockInfo stockInfo)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@StockID", DbType.Int32, stockInfo.StockId);
            parameters.AddInParameter("@StockNum", DbType.String, stockInfo.StockNum);
            parameters.AddInParameter("@InputTime", DbType.DateTime, stockInfo.InputTime);
            parameters.AddInParameter("@Inputer", DbType.String, stockInfo.Inputer);
            parameters.AddInParameter("@StockType", DbType.Int32, (int)stockInfo.StockType);
            parameters.AddInParameter("@Remark", DbType.String, stockInfo.Remark);
            return parameters;
        }

        /// <summary>
        /// 由读取器的当前行生成出入库单
        /// </summary>
        private static StockInfo StockFromrdr(NullableDataReader rdr)
        {
            StockInfo stockInfo = new StockInfo();
            stockInfo.StockId = rdr.GetInt32("StockID");
            stockInfo.StockNum = rdr.GetString("StockNum");
            stockInfo.InputTime = rdr.GetDateTime("InputTime");
            stockInfo.Inputer = rdr.GetString("Inputer");
            stockInfo.StockType = (StockType)rdr.GetInt32("StockType");
            stockInfo.Remark = rdr.GetString("Remark");
            return stockInfo;
        }
    }
}
