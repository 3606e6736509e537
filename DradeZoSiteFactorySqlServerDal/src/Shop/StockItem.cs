using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.SqlServerDal.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    /// <summary>
    /// 出入库单的商品（PE_StockItem）的数据访问
    /// </summary>
    public class StockItem : IStockItem
    {
        #region IStockItem 成员

        /// <summary>
        /// 把商品记入出入库单，明细ID 取最大ID加一
        /// </summary>
        public bool Add(IList<StockItemInfo> stockItemInfoList, int stockId)
        {
            bool result = true;
            foreach (StockItemInfo stockItemInfo in stockItemInfoList)
            {
                stockItemInfo.ItemId = GetMaxId() + 1;
                stockItemInfo.StockId = stockId;
                Parameters parameters = new Parameters();
                parameters.AddInParameter("@ItemID", DbType.Int32, stockItemInfo.ItemId);
                parameters.AddInParameter("@StockID", DbType.Int32, stockItemInfo.StockId);
                parameters.AddInParameter("@ProductID", DbType.Int32, stockItemInfo.ProductId);
                parameters.AddInParameter("@TableName", DbType.String, stockItemInfo.TableName);
                parameters.AddInParameter("@ProductName", DbType.String, stockItemInfo.ProductName);
                parameters.AddInParameter("@ProductNum", DbType.String, stockItemInfo.ProductNum);
                parameters.AddInParameter("@Unit", DbType.String, stockItemInfo.Unit);
                parameters.AddInParameter("@Property", DbType.String, stockItemInfo.Property);
                parameters.AddInParameter("@Amount", DbType.Int32, stockItemInfo.Amount);
                parameters.AddInParameter("@Price", DbType.Currency, stockItemInfo.Price);
                result = DBHelper.ExecuteSql("INSERT INTO PE_StockItem (ItemID, StockID, ProductID, TableName, ProductName, ProductNum, Unit, Property, Amount, Price) "
                    + "VALUES (@ItemID, @StockID, @ProductID, @TableName, @ProductName, @ProductNum, @Unit, @Property, @Amount, @Price)", parameters) && result;
            }
            return result;
        }

        /// <summary>
        /// 删除商品（有模型表的商品）的全部出入库记录
        /// </summary>
        public bool Delete(int productId)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_StockItem WHERE ProductID = @ProductID AND ISNULL(TableName, '') <> ''", new Parameters("@ProductID", DbType.Int32, productId));
        }

        /// <summary>
        /// 删除促销商品（没有模型表）的全部出入库记录，ID以逗号分隔
        /// </summary>
        public bool DeletePresentById(string presentIds)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_StockItem WHERE ProductID IN (" + DBHelper.ToValidId(presentIds) + ") AND ISNULL(TableName, '') = ''");
        }

        /// <summary>
        /// 出入库单的商品
        /// </summary>
        public IList<StockItemInfo> GetListByStockId(int stockId)
        {
            int total;
            return PagedQuery.GetList("SELECT * FROM PE_StockItem WHERE StockID = @StockID ORDER BY ItemID", new Parameters("@StockID", DbType.Int32, stockId), 0, 0, StockItemFromrdr, out total);
        }

        /// <summary>
        /// 最大的明细ID
        /// </summary>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_StockItem", "ItemID");
        }

        #endregion

        /// <summary>
        /// 由读取器的当前行生成出入库单的商品
        /// </summary>
        private static StockItemInfo StockItemFromrdr(NullableDataReader rdr)
        {
            StockItemInfo stockItemInfo = new StockItemInfo();
            stockItemInfo.ItemId = rdr.GetInt32("ItemID");
            stockItemInfo.StockId = rdr.GetInt32("StockID");
            stockItemInfo.ProductId = rdr.GetInt32("ProductID");
            stockItemInfo.TableName = rdr.GetString("TableName");
            stockItemInfo.ProductName = rdr.GetString("ProductName");
            stockItemInfo.ProductNum = rdr.GetString("ProductNum");
            stockItemInfo.Unit = rdr.GetString("Unit");
            stockItemInfo.Property = rdr.GetString("Property");
            stockItemInfo.Amount = rdr.GetInt32("Amount");
            stockItemInfo.Price = rdr.GetDecimal("Price");
            return stockItemInfo;
        }
    }
}
