using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.SqlServerDal.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    /// <summary>
    /// 商品（PE_CommonProduct）、子商品（PE_ProductData）与会员组价格（PE_ProductPrice）的数据访问
    /// </summary>
    public class Product : IProduct
    {
        /// <summary>
        /// 后台列表与前台搜索可用作条件的商品列
        /// </summary>
        private static readonly string[] s_SearchColumns = { "ProductName", "ProductNum", "BarCode", "ProducerName", "TrademarkName", "ProductIntro", "ProductExplain", "Keyword", "Unit" };

        /// <summary>
        /// 上一次列表查询的记录总数
        /// </summary>
        private int m_Total;

        #region IProduct 成员

        /// <summary>
        /// 添加商品（ProductId 与 TableName 已给出）
        /// </summary>
        public bool Add(ProductInfo productInfo)
        {
            Parameters parameters = GetParameters(productInfo);
            parameters.AddInParameter("@Stocks", DbType.Int32, productInfo.Stocks);
            parameters.AddInParameter("@AlarmNum", DbType.Int32, productInfo.AlarmNum);
            return DBHelper.ExecuteSql("INSERT INTO PE_CommonProduct (ProductID, TableName, ProductName, ProductType, Unit, ProductPic, ServiceTermUnit, ServiceTerm, Price, Price_Market, "
                + "Price_Member, Price_Agent, EnableWholesale, Price_Wholesale1, Price_Wholesale2, Price_Wholesale3, Number_Wholesale1, Number_Wholesale2, Number_Wholesale3, PresentId, "
                + "PresentNumber, PresentPoint, PresentExp, PresentMoney, StocksProject, SalePromotionType, MinNumber, Discount, IncludeTax, TaxRate, Properties, Weight, LimitNum, EnableSale, "
                + "EnableSingleSell, DependentProducts, DownloadUrl, Remark, ProductCharacter, Stocks, OrderNum, AlarmNum, BuyTimes, ProductNum, BarCode, ProducerName, TrademarkName, "
                + "ProductIntro, ProductExplain, ProductThumb, IsHot, IsBest, IsNew, Stars, Keyword, EnableBuyWhenOutofstock, Minimum, MultiplePhoto) "
                + "VALUES (@ProductID, @TableName, @ProductName, @ProductType, @Unit, @ProductPic, @ServiceTermUnit, @ServiceTerm, @Price, @Price_Market, @Price_Member, @Price_Agent, "
                + "@EnableWholesale, @Price_Wholesale1, @Price_Wholesale2, @Price_Wholesale3, @Number_Wholesale1, @Number_Wholesale2, @Number_Wholesale3, @PresentId, @PresentNumber, "
                + "@PresentPoint, @PresentExp, @PresentMoney, @StocksProject, @SalePromotionType, @MinNumber, @Discount, @IncludeTax, @TaxRate, @Properties, @Weight, @LimitNum, "
                + "@EnableSale, @EnableSingleSell, @DependentProducts, @DownloadUrl, @Remark, @ProductCharacter, @Stocks, 0, @AlarmNum, 0, @ProductNum, @BarCode, @ProducerName, "
                + "@TrademarkName, @ProductIntro, @ProductExplain, @ProductThumb, @IsHot, @IsBest, @IsNew, @Stars, @Keyword, @EnableBuyWhenOutofstock, @Minimum, @MultiplePhoto)", parameters);
        }

        /// <summary>
        /// 修改商品（库存、订购数与销售数不变）
        /// </summary>
        public bool Update(ProductInfo productInfo)
        {
            Parameters parameters = GetParameters(productInfo);
            parameters.AddInParameter("@AlarmNum", DbType.Int32, productInfo.AlarmNum);
            return DBHelper.ExecuteSql("UPDATE PE_CommonProduct SET ProductName = @ProductName, ProductType = @ProductType, Unit = @Unit, ProductPic = @ProductPic, "
                + "ServiceTermUnit = @ServiceTermUnit, ServiceTerm = @ServiceTerm, Price = @Price, Price_Market = @Price_Market, Price_Member = @Price_Member, Price_Agent = @Price_Agent, "
                + "EnableWholesale = @EnableWholesale, Price_Wholesale1 = @Price_Wholesale1, Price_Wholesale2 = @Price_Wholesale2, Price_Wholesale3 = @Price_Wholesale3, "
                + "Number_Wholesale1 = @Number_Wholesale1, Number_Wholesale2 = @Number_Wholesale2, Number_Wholesale3 = @Number_Wholesale3, PresentId = @PresentId, "
                + "PresentNumber = @PresentNumber, PresentPoint = @PresentPoint, PresentExp = @PresentExp, PresentMoney = @PresentMoney, StocksProject = @StocksProject, "
                + "SalePromotionType = @SalePromotionType, MinNumber = @MinNumber, Discount = @Discount, IncludeTax = @IncludeTax, TaxRate = @TaxRate, Properties = @Properties, "
                + "Weight = @Weight, LimitNum = @LimitNum, EnableSale = @EnableSale, EnableSingleSell = @EnableSingleSell, DependentProducts = @DependentProducts, "
                + "DownloadUrl = @DownloadUrl, Remark = @Remark, ProductCharacter = @ProductCharacter, AlarmNum = @AlarmNum, ProductNum = @ProductNum, BarCode = @BarCode, "
                + "ProducerName = @ProducerName, TrademarkName = @TrademarkName, ProductIntro = @ProductIntro, ProductExplain = @ProductExplain, ProductThumb = @ProductThumb, "
                + "IsHot = @IsHot, IsBest = @IsBest, IsNew = @IsNew, Stars = @Stars, Keyword = @Keyword, EnableBuyWhenOutofstock = @EnableBuyWhenOutofstock, Minimum = @Minimum, "
                + "MultiplePhoto = @MultiplePhoto WHERE ProductID = @ProductID AND TableName = @TableName", parameters);
        }

        /// <summary>
        /// 按ID（与模型表，为空时不限）取得商品，没有时 IsNull 为 true
        /// </summary>
        public ProductInfo GetProductById(int productId, string tableName)
        {
            Parameters parameters = new Parameters("@ProductID", DbType.Int32, productId);
            string strSql = "SELECT * FROM PE_CommonProduct WHERE ProductID = @ProductID";
            if (!string.IsNullOrEmpty(tableName))
            {
                strSql += " AND TableName = @TableName";
                parameters.AddInParameter("@TableName", DbType.String, tableName);
            }
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, parameters))
            {
                if (rdr.Read())
                {
                    ProductInfo productInfo = new ProductInfo();
                    ProductFromRdr(rdr, productInfo);
                    return productInfo;
                }
            }
            return new ProductInfo(true);
        }

        /// <summary>
        /// 商品的子商品
        /// </summary>
        public IList<ProductDataInfo> GetProductDataList(int productId, string tableName)
        {
            int total;
            return PagedQuery.GetList("SELECT * FROM PE_ProductData WHERE ProductID = @ProductID AND TableName = @TableName ORDER BY ID", KeyParameters(productId, tableName), 0, 0,
                ProductDataFromRdr, out total);
        }

        /// <summary>
        /// 以 dataList 替换商品的子商品（已有属性组合的库存与订购数不变）
        /// </summary>
        public bool SaveProductData(int productId, string tableName, IList<ProductDataInfo> dataList)
        {
            Dictionary<string, ProductDataInfo> oldData = new Dictionary<string, ProductDataInfo>();
            foreach (ProductDataInfo oldInfo in GetProductDataList(productId, tableName))
            {
                oldData[oldInfo.PropertyValue ?? string.Empty] = oldInfo;
            }
            DBHelper.ExecuteSql("DELETE FROM PE_ProductData WHERE ProductID = @ProductID AND TableName = @TableName", KeyParameters(productId, tableName));
            bool result = true;
            foreach (ProductDataInfo dataInfo in dataList)
            {
                ProductDataInfo oldInfo;
                if (oldData.TryGetValue(dataInfo.PropertyValue ?? string.Empty, out oldInfo))
                {
                    dataInfo.Stocks = oldInfo.Stocks;
                    dataInfo.OrderNum = oldInfo.OrderNum;
                }
                Parameters parameters = KeyParameters(productId, tableName);
                parameters.AddInParameter("@ID", DbType.Int32, DBHelper.GetMaxId("PE_ProductData", "ID") + 1);
                parameters.AddInParameter("@PropertyValue", DbType.String, dataInfo.PropertyValue ?? string.Empty);
                parameters.AddInParameter("@Stocks", DbType.Int32, dataInfo.Stocks);
                parameters.AddInParameter("@AlarmNum", DbType.Int32, dataInfo.AlarmNum);
                parameters.AddInParameter("@OrderNum", DbType.Int32, dataInfo.OrderNum);
                parameters.AddInParameter("@IsValid", DbType.Boolean, dataInfo.IsValid || string.IsNullOrEmpty(dataInfo.PropertyValue));
                AddPriceParameters(parameters, dataInfo.PriceInfo);
                result = DBHelper.ExecuteSql("INSERT INTO PE_ProductData (ID, ProductID, TableName, PropertyValue, Stocks, AlarmNum, OrderNum, IsValid, Price, Price_Member, Price_Agent, "
                    + "Number_Wholesale1, Number_Wholesale2, Number_Wholesale3, Price_Wholesale1, Price_Wholesale2, Price_Wholesale3) VALUES (@ID, @ProductID, @TableName, @PropertyValue, "
                    + "@Stocks, @AlarmNum, @OrderNum, @IsValid, @Price, @Price_Member, @Price_Agent, @Number_Wholesale1, @Number_Wholesale2, @Number_Wholesale3, @Price_Wholesale1, "
                    + "@Price_Wholesale2, @Price_Wholesale3)", parameters) && result;
            }
            return result;
        }

        /// <summary>
        /// 商品的会员组价格，propertyValue 为 null 时为全部
        /// </summary>
        public IList<ProductPriceInfo> GetProductPriceList(int productId, string tableName, string propertyValue)
        {
            Parameters parameters = KeyParameters(productId, tableName);
            string strSql = "SELECT * FROM PE_ProductPrice WHERE ProductID = @ProductID AND TableName = @TableName";
            if (propertyValue != null)
            {
                strSql += " AND PropertyValue = @PropertyValue";
                parameters.AddInParameter("@PropertyValue", DbType.String, propertyValue);
            }
            int total;
            return PagedQuery.GetList(strSql + " ORDER BY ID", parameters, 0, 0, delegate(NullableDataReader rdr)
            {
                ProductPriceInfo priceInfo = new ProductPriceInfo();
                priceInfo.ProductId = rdr.GetInt32("ProductID");
                priceInfo.TableName = rdr.GetString("TableName");
                priceInfo.GroupId = rdr.GetInt32("GroupID");
                priceInfo.PropertyValue = rdr.GetString("PropertyValue");
                priceInfo.Price = rdr.GetDecimal("Price");
                return priceInfo;
            }, out total);
        }

        /// <summary>
        /// 以 priceList 替换商品的会员组价格
        /// </summary>
        public bool SaveProductPrice(int productId, string tableName, IList<ProductPriceInfo> priceList)
        {
            DBHelper.ExecuteSql("DELETE FROM PE_ProductPrice WHERE ProductID = @ProductID AND TableName = @TableName", KeyParameters(productId, tableName));
            bool result = true;
            foreach (ProductPriceInfo priceInfo in priceList)
            {
                Parameters parameters = KeyParameters(productId, tableName);
                parameters.AddInParameter("@ID", DbType.Int32, DBHelper.GetMaxId("PE_ProductPrice", "ID") + 1);
                parameters.AddInParameter("@GroupID", DbType.Int32, priceInfo.GroupId);
                parameters.AddInParameter("@PropertyValue", DbType.String, priceInfo.PropertyValue ?? string.Empty);
                parameters.AddInParameter("@Price", DbType.Currency, priceInfo.Price);
                result = DBHelper.ExecuteSql("INSERT INTO PE_ProductPrice (ID, ProductID, TableName, GroupID, PropertyValue, Price) VALUES (@ID, @ProductID, @TableName, @GroupID, @PropertyValue, @Price)",
                    parameters) && result;
            }
            return result;
        }

        /// <summary>
        /// 把商品（ID以逗号分隔）的一个是否列（EnableSale、IsHot、IsBest、IsNew）设为 value
        /// </summary>
        public bool SetFlag(string productIds, string column, bool value)
        {
            if (Array.IndexOf(new[] { "EnableSale", "IsHot", "IsBest", "IsNew" }, column) < 0)
            {
                return false;
            }
            return DBHelper.ExecuteSql("UPDATE PE_CommonProduct SET " + column + " = @Value WHERE ProductID IN (" + DBHelper.ToValidId(productIds) + ")",
                new Parameters("@Value", DbType.Boolean, value));
        }

        /// <summary>
        /// 是否已有此编号的商品
        /// </summary>
        public bool IsExistSameProductNum(string productNum)
        {
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_CommonProduct WHERE ProductNum = @ProductNum", new Parameters("@ProductNum", DbType.String, productNum));
        }

        /// <summary>
        /// 商品与其属性组合为 property 的子商品的库存增加 num（可为负）
        /// </summary>
        public bool AddStocks(int productId, int num, string property)
        {
            Parameters parameters = new Parameters("@ProductID", DbType.Int32, productId);
            parameters.AddInParameter("@Num", DbType.Int32, num);
            parameters.AddInParameter("@Property", DbType.String, property ?? string.Empty);
            DBHelper.ExecuteSql("UPDATE PE_ProductData SET Stocks = Stocks + @Num WHERE ProductID = @ProductID AND PropertyValue = @Property", parameters);
            return DBHelper.ExecuteSql("UPDATE PE_CommonProduct SET Stocks = Stocks + @Num WHERE ProductID = @ProductID", parameters);
        }

        /// <summary>
        /// 商品（及其属性组合 property）的已订购数量加上 num
        /// </summary>
        public bool AddOrderNum(int productId, string tableName, string property, int num)
        {
            Parameters parameters = GetCountParameters(productId, tableName, property, num);
            DBHelper.ExecuteSql("UPDATE PE_ProductData SET OrderNum = ISNULL(OrderNum, 0) + @Num WHERE ProductID = @ProductID AND TableName = @TableName AND PropertyValue = @Property", parameters);
            return DBHelper.ExecuteSql("UPDATE PE_CommonProduct SET OrderNum = ISNULL(OrderNum, 0) + @Num WHERE ProductID = @ProductID AND TableName = @TableName", parameters);
        }

        /// <summary>
        /// 商品的购买次数加上 num
        /// </summary>
        public bool AddBuyTimes(int productId, string tableName, string property, int num)
        {
            return DBHelper.ExecuteSql("UPDATE PE_CommonProduct SET BuyTimes = ISNULL(BuyTimes, 0) + @Num WHERE ProductID = @ProductID AND TableName = @TableName",
                GetCountParameters(productId, tableName, property, num));
        }

        private static Parameters GetCountParameters(int productId, string tableName, string property, int num)
        {
            Parameters parameters = new Parameters("@ProductID", DbType.Int32, productId);
            parameters.AddInParameter("@TableName", DbType.String, tableName ?? string.Empty);
            parameters.AddInParameter("@Property", DbType.String, property ?? string.Empty);
            parameters.AddInParameter("@Num", DbType.Int32, num);
            return parameters;
        }

        /// <summary>
        /// 属性组合为 property 的子商品的库存
        /// </summary>
        public int GetStockByProperty(int productId, string property)
        {
            Parameters parameters = new Parameters("@ProductID", DbType.Int32, productId);
            parameters.AddInParameter("@Property", DbType.String, property ?? string.Empty);
            return DataConverter.CLng(DBHelper.ExecuteScalarSql("SELECT Stocks FROM PE_ProductData WHERE ProductID = @ProductID AND PropertyValue = @Property", parameters));
        }

        /// <summary>
        /// 有 presentId 这一促销赠品的商品是否存在
        /// </summary>
        public bool ExistsPresent(int presentId)
        {
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_CommonProduct WHERE PresentId = @PresentId AND SalePromotionType > 0", new Parameters("@PresentId", DbType.Int32, presentId));
        }

        /// <summary>
        /// 订单中此商品的名称改为 productName
        /// </summary>
        public bool UpdateOrderItem(int productId, string productName)
        {
            Parameters parameters = new Parameters("@ProductID", DbType.Int32, productId);
            parameters.AddInParameter("@ProductName", DbType.String, productName);
            return DBHelper.ExecuteSql("UPDATE PE_OrderItem SET ProductName = @ProductName WHERE ProductID = @ProductID AND ISNULL(TableName, '') <> ''", parameters);
        }

        /// <summary>
        /// 商品的链接内容所在的栏目ID，以逗号分隔
        /// </summary>
        public string GetInfoIdListByItemId(int generalId)
        {
            StringBuilder nodeIds = new StringBuilder();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT C.NodeID FROM PE_CommonModel C INNER JOIN PE_CommonModel S ON C.ItemID = S.ItemID AND C.TableName = S.TableName "
                + "WHERE S.GeneralID = @GeneralID AND C.GeneralID <> @GeneralID AND C.LinkType = 1 ORDER BY C.GeneralID", new Parameters("@GeneralID", DbType.Int32, generalId)))
            {
                while (rdr.Read())
                {
                    StringHelper.AppendString(nodeIds, rdr.GetInt32("NodeID").ToString(), ",");
                }
            }
            return nodeIds.ToString();
        }

        /// <summary>
        /// 后台商品列表，filter 为 PE_CommonModel（别名 C）与 PE_CommonProduct（别名 P）上的条件，记下总数
        /// </summary>
        public IList<ProductDetailInfo> GetProductsList(int startRowIndexId, int maxNumberRows, string filter, Parameters parameters)
        {
            string strSql = "SELECT C.GeneralID, C.NodeID, C.ModelID, C.LinkType, C.UpdateTime, C.Status, N.NodeName, P.* FROM PE_CommonModel C "
                + "INNER JOIN PE_CommonProduct P ON C.ItemID = P.ProductID AND C.TableName = P.TableName LEFT JOIN PE_Nodes N ON C.NodeID = N.NodeID WHERE "
                + (string.IsNullOrEmpty(filter) ? "1 = 1" : filter) + " ORDER BY C.GeneralID DESC";
            return PagedQuery.GetList(strSql, parameters, startRowIndexId, maxNumberRows, delegate(NullableDataReader rdr)
            {
                ProductDetailInfo detailInfo = new ProductDetailInfo();
                ProductFromRdr(rdr, detailInfo);
                detailInfo.GeneralId = rdr.GetInt32("GeneralID");
                detailInfo.NodeId = rdr.GetInt32("NodeID");
                detailInfo.NodeName = rdr.GetString("NodeName");
                detailInfo.ModelId = rdr.GetInt32("ModelID");
                detailInfo.LinkType = rdr.GetInt32("LinkType");
                detailInfo.UpdateTime = rdr.GetNullableDateTime("UpdateTime");
                detailInfo.Status = rdr.GetInt32("Status");
                return detailInfo;
            }, out m_Total);
        }

        /// <summary>
        /// 前台搜索：销售中的商品，baseTable 为商品公共列的条件，fieldTable 为模型表 tableName 的字段条件，记下总数
        /// </summary>
        public IList<ProductInfo> GetListBySearch(int startRowIndexId, int maxNumberRows, string tableName, DataTable baseTable, DataTable fieldTable)
        {
            Parameters parameters = new Parameters();
            StringBuilder sql = new StringBuilder("SELECT P.* FROM PE_CommonProduct P INNER JOIN PE_CommonModel C ON C.ItemID = P.ProductID AND C.TableName = P.TableName AND C.LinkType = 0");
            bool hasFields = !string.IsNullOrEmpty(tableName) && fieldTable != null && fieldTable.Rows.Count > 0;
            if (hasFields)
            {
                sql.Append(" INNER JOIN [").Append(DBHelper.FilterBadChar(tableName)).Append("] U ON U.ID = P.ProductID");
            }
            sql.Append(" WHERE P.EnableSale = 1 AND C.Status = 99");
            if (!string.IsNullOrEmpty(tableName))
            {
                sql.Append(" AND P.TableName = @TableName");
                parameters.AddInParameter("@TableName", DbType.String, tableName);
            }
            int index = 0;
            foreach (DataRow row in (baseTable ?? new DataTable()).Rows)
            {
                string name = row["Name"].ToString();
                string parameterName = "@S" + index++;
                if (name == "LowPrice" || name == "HighPrice")
                {
                    sql.Append(" AND P.Price ").Append(name == "LowPrice" ? ">=" : "<=").Append(" ").Append(parameterName);
                    parameters.AddInParameter(parameterName, DbType.Currency, DataConverter.CDecimal(row["Value"]));
                }
                else if (Array.IndexOf(s_SearchColumns, name) >= 0)
                {
                    sql.Append(" AND P.").Append(name).Append(" LIKE ").Append(parameterName);
                    parameters.AddInParameter(parameterName, DbType.String, "%" + row["Value"] + "%");
                }
            }
            if (hasFields)
            {
                foreach (DataRow row in fieldTable.Rows)
                {
                    string name = row["Name"].ToString();
                    if (!Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_]*$"))
                    {
                        continue;
                    }
                    string parameterName = "@S" + index++;
                    string value = row["Value"].ToString();
                    switch (row["Type"].ToString())
                    {
                        case "Double":
                        case "Decimal":
                        case "DateTime":
                            sql.Append(" AND U.[").Append(name).Append("] = ").Append(parameterName);
                            parameters.AddInParameter(parameterName, DbType.String, value);
                            break;
                        case "Option":
                            StringBuilder options = new StringBuilder();
                            foreach (string option in value.Split(','))
                            {
                                string optionName = "@S" + index++;
                                StringHelper.AppendString(options, "U.[" + name + "] LIKE " + optionName, " OR ");
                                parameters.AddInParameter(optionName, DbType.String, "%" + option + "%");
                            }
                            sql.Append(" AND (").Append(options).Append(")");
                            break;
                        default:
                            sql.Append(" AND U.[").Append(name).Append("] LIKE ").Append(parameterName);
                            parameters.AddInParameter(parameterName, DbType.String, "%" + value + "%");
                            break;
                    }
                }
            }
            sql.Append(" ORDER BY P.ProductID DESC");
            return PagedQuery.GetList(sql.ToString(), parameters, startRowIndexId, maxNumberRows, delegate(NullableDataReader rdr)
            {
                ProductInfo productInfo = new ProductInfo();
                ProductFromRdr(rdr, productInfo);
                return productInfo;
            }, out m_Total);
        }

        /// <summary>
        /// 上一次列表查询的记录总数
        /// </summary>
        public int GetTotalOfProducts()
        {
            return m_Total;
        }

        /// <summary>
        /// 需补货的商品：searchType 0 为库存少于已订购数的子商品，1 为库存达到报警下限的子商品
        /// </summary>
        public IList<FillProductInfo> GetFillProductList(int startRowIndexId, int maxNumberRows, int searchType)
        {
            string condition = searchType == 1 ? "D.Stocks <= D.AlarmNum" : "D.Stocks < D.OrderNum";
            return PagedQuery.GetList("SELECT P.ProductID, P.ProductName, P.ProductNum, P.BarCode, P.Unit, P.ProductThumb, D.PropertyValue, D.Stocks, D.OrderNum, D.AlarmNum "
                + "FROM PE_ProductData D INNER JOIN PE_CommonProduct P ON D.ProductID = P.ProductID AND D.TableName = P.TableName WHERE D.IsValid = 1 AND " + condition
                + " ORDER BY P.ProductID", new Parameters(), startRowIndexId, maxNumberRows, delegate(NullableDataReader rdr)
            {
                FillProductInfo fillInfo = new FillProductInfo();
                fillInfo.ProductId = rdr.GetInt32("ProductID");
                fillInfo.ProductName = rdr.GetString("ProductName");
                fillInfo.PorudctNum = rdr.GetString("ProductNum");
                fillInfo.BarCode = rdr.GetString("BarCode");
                fillInfo.Unit = rdr.GetString("Unit");
                fillInfo.ProductThumb = rdr.GetString("ProductThumb");
                fillInfo.Property = rdr.GetString("PropertyValue");
                fillInfo.Stocks = rdr.GetInt32("Stocks");
                fillInfo.BuyNum = rdr.GetInt32("OrderNum");
                fillInfo.FillNum = searchType == 1 ? rdr.GetInt32("AlarmNum") - fillInfo.Stocks : fillInfo.BuyNum - fillInfo.Stocks;
                return fillInfo;
            }, out m_Total);
        }

        #endregion

        private static Parameters KeyParameters(int productId, string tableName)
        {
            Parameters parameters = new Parameters("@ProductID", DbType.Int32, productId);
            parameters.AddInParameter("@TableName", DbType.String, tableName);
            return parameters;
        }

        private static void AddPriceParameters(Parameters parameters, PriceInfo priceInfo)
        {
            parameters.AddInParameter("@Price", DbType.Currency, priceInfo.Price);
            parameters.AddInParameter("@Price_Member", DbType.Currency, priceInfo.PriceMember);
            parameters.AddInParameter("@Price_Agent", DbType.Currency, priceInfo.PriceAgent);
            parameters.AddInParameter("@Number_Wholesale1", DbType.Int32, priceInfo.NumberWholesale1);
            parameters.AddInParameter("@Number_Wholesale2", DbType.Int32, priceInfo.NumberWholesale2);
            parameters.AddInParameter("@Number_Wholesale3", DbType.Int32, priceInfo.NumberWholesale3);
            parameters.AddInParameter("@Price_Wholesale1", DbType.Currency, priceInfo.PriceWholesale1);
            parameters.AddInParameter("@Price_Wholesale2", DbType.Currency, priceInfo.PriceWholesale2);
            parameters.AddInParameter("@Price_Wholesale3", DbType.Currency, priceInfo.PriceWholesale3);
        }

        private static void ReadPrice(NullableDataReader rdr, PriceInfo priceInfo)
        {
            priceInfo.Price = rdr.GetDecimal("Price");
            priceInfo.PriceMember = rdr.GetDecimal("Price_Member");
            priceInfo.PriceAgent = rdr.GetDecimal("Price_Agent");
            priceInfo.NumberWholesale1 = rdr.GetInt32("Number_Wholesale1");
            priceInfo.NumberWholesale2 = rdr.GetInt32("Number_Wholesale2");
            priceInfo.NumberWholesale3 = rdr.GetInt32("Number_Wholesale3");
            priceInfo.PriceWholesale1 = rdr.GetDecimal("Price_Wholesale1");
            priceInfo.PriceWholesale2 = rdr.GetDecimal("Price_Wholesale2");
            priceInfo.PriceWholesale3 = rdr.GetDecimal("Price_Wholesale3");
        }

        private static Parameters GetParameters(ProductInfo productInfo)
        {
            Parameters parameters = KeyParameters(productInfo.ProductId, productInfo.TableName);
            parameters.AddInParameter("@ProductName", DbType.String, productInfo.ProductName);
            parameters.AddInParameter("@ProductType", DbType.Int32, (int)productInfo.ProductType);
            parameters.AddInParameter("@Unit", DbType.String, productInfo.Unit);
            parameters.AddInParameter("@ProductPic", DbType.String, productInfo.ProductPic);
            parameters.AddInParameter("@ServiceTermUnit", DbType.Int32, (int)productInfo.ServiceTermUnit);
            parameters.AddInParameter("@ServiceTerm", DbType.Int32, productInfo.ServiceTerm);
            AddPriceParameters(parameters, productInfo.PriceInfo);
            parameters.AddInParameter("@Price_Market", DbType.Currency, productInfo.PriceMarket);
            parameters.AddInParameter("@EnableWholesale", DbType.Boolean, productInfo.EnableWholesale);
            parameters.AddInParameter("@PresentId", DbType.Int32, productInfo.PresentId);
            parameters.AddInParameter("@PresentNumber", DbType.Int32, productInfo.PresentNumber);
            parameters.AddInParameter("@PresentPoint", DbType.Int32, productInfo.PresentPoint);
            parameters.AddInParameter("@PresentExp", DbType.Int32, productInfo.PresentExp);
            parameters.AddInParameter("@PresentMoney", DbType.Currency, productInfo.PresentMoney);
            parameters.AddInParameter("@StocksProject", DbType.Int32, (int)productInfo.StocksProject);
            parameters.AddInParameter("@SalePromotionType", DbType.Int32, productInfo.SalePromotionType);
            parameters.AddInParameter("@MinNumber", DbType.Int32, productInfo.MinNumber);
            parameters.AddInParameter("@Discount", DbType.Double, productInfo.Discount);
            parameters.AddInParameter("@IncludeTax", DbType.Int32, (int)productInfo.IncludeTax);
            parameters.AddInParameter("@TaxRate", DbType.Double, productInfo.TaxRate);
            parameters.AddInParameter("@Properties", DbType.String, productInfo.Properties);
            parameters.AddInParameter("@Weight", DbType.Double, productInfo.Weight);
            parameters.AddInParameter("@LimitNum", DbType.Int32, productInfo.LimitNum);
            parameters.AddInParameter("@EnableSale", DbType.Boolean, productInfo.EnableSale);
            parameters.AddInParameter("@EnableSingleSell", DbType.Boolean, productInfo.EnableSingleSell);
            parameters.AddInParameter("@DependentProducts", DbType.String, productInfo.DependentProducts);
            parameters.AddInParameter("@DownloadUrl", DbType.String, productInfo.DownloadUrl);
            parameters.AddInParameter("@Remark", DbType.String, productInfo.Remark);
            parameters.AddInParameter("@ProductCharacter", DbType.Int32, (int)productInfo.ProductCharacter);
            parameters.AddInParameter("@ProductNum", DbType.String, productInfo.ProductNum);
            parameters.AddInParameter("@BarCode", DbType.String, productInfo.BarCode);
            parameters.AddInParameter("@ProducerName", DbType.String, productInfo.ProducerName);
            parameters.AddInParameter("@TrademarkName", DbType.String, productInfo.TrademarkName);
            parameters.AddInParameter("@ProductIntro", DbType.String, productInfo.ProductIntro);
            parameters.AddInParameter("@ProductExplain", DbType.String, productInfo.ProductExplain);
            parameters.AddInParameter("@ProductThumb", DbType.String, productInfo.ProductThumb);
            parameters.AddInParameter("@IsHot", DbType.Boolean, productInfo.IsHot);
            parameters.AddInParameter("@IsBest", DbType.Boolean, productInfo.IsBest);
            parameters.AddInParameter("@IsNew", DbType.Boolean, productInfo.IsNew);
            parameters.AddInParameter("@Stars", DbType.Int32, productInfo.Stars);
            parameters.AddInParameter("@Keyword", DbType.String, productInfo.Keyword);
            parameters.AddInParameter("@EnableBuyWhenOutofstock", DbType.Boolean, productInfo.EnableBuyWhenOutofstock);
            parameters.AddInParameter("@Minimum", DbType.Int32, productInfo.Minimum);
            parameters.AddInParameter("@MultiplePhoto", DbType.String, productInfo.MultiplePhoto);
            return parameters;
        }

        private static ProductDataInfo ProductDataFromRdr(NullableDataReader rdr)
        {
            ProductDataInfo dataInfo = new ProductDataInfo();
            dataInfo.ProductId = rdr.GetInt32("ProductID");
            dataInfo.TableName = rdr.GetString("TableName");
            dataInfo.PropertyValue = rdr.GetString("PropertyValue");
            dataInfo.Stocks = rdr.GetInt32("Stocks");
            dataInfo.AlarmNum = rdr.GetInt32("AlarmNum");
            dataInfo.OrderNum = rdr.GetInt32("OrderNum");
            dataInfo.IsValid = rdr.GetBoolean("IsValid");
            ReadPrice(rdr, dataInfo.PriceInfo);
            return dataInfo;
        }

        private static void ProductFromRdr(NullableDataReader rdr, ProductInfo productInfo)
        {
            productInfo.ProductId = rdr.GetInt32("ProductID");
            productInfo.TableName = rdr.GetString("TableName");
            productInfo.ProductName = rdr.GetString("ProductName");
            productInfo.ProductType = (ProductType)rdr.GetInt32("ProductType");
            productInfo.Unit = rdr.GetString("Unit");
            productInfo.ProductPic = rdr.GetString("ProductPic");
            productInfo.ServiceTermUnit = (ServiceTermUnit)rdr.GetInt32("ServiceTermUnit");
            productInfo.ServiceTerm = rdr.GetInt32("ServiceTerm");
            ReadPrice(rdr, productInfo.PriceInfo);
            productInfo.PriceMarket = rdr.GetDecimal("Price_Market");
            productInfo.EnableWholesale = rdr.GetBoolean("EnableWholesale");
            productInfo.PresentId = rdr.GetInt32("PresentId");
            productInfo.PresentNumber = rdr.GetInt32("PresentNumber");
            productInfo.PresentPoint = rdr.GetInt32("PresentPoint");
            productInfo.PresentExp = rdr.GetInt32("PresentExp");
            productInfo.PresentMoney = rdr.GetDecimal("PresentMoney");
            productInfo.StocksProject = (StocksProject)rdr.GetInt32("StocksProject");
            productInfo.SalePromotionType = rdr.GetInt32("SalePromotionType");
            productInfo.MinNumber = rdr.GetInt32("MinNumber");
            productInfo.Discount = DataConverter.CDouble(rdr["Discount"]);
            productInfo.IncludeTax = (TaxRateType)rdr.GetInt32("IncludeTax");
            productInfo.TaxRate = DataConverter.CDouble(rdr["TaxRate"]);
            productInfo.Properties = rdr.GetString("Properties");
            productInfo.Weight = DataConverter.CDouble(rdr["Weight"]);
            productInfo.LimitNum = rdr.GetInt32("LimitNum");
            productInfo.EnableSale = rdr.GetBoolean("EnableSale");
            productInfo.EnableSingleSell = rdr.GetBoolean("EnableSingleSell");
            productInfo.DependentProducts = rdr.GetString("DependentProducts");
            productInfo.DownloadUrl = rdr.GetString("DownloadUrl");
            productInfo.Remark = rdr.GetString("Remark");
            productInfo.ProductCharacter = (ProductCharacter)rdr.GetInt32("ProductCharacter");
            productInfo.Stocks = rdr.GetInt32("Stocks");
            productInfo.OrderNum = rdr.GetInt32("OrderNum");
            productInfo.AlarmNum = rdr.GetInt32("AlarmNum");
            productInfo.BuyTimes = rdr.GetInt32("BuyTimes");
            productInfo.ProductNum = rdr.GetString("ProductNum");
            productInfo.BarCode = rdr.GetString("BarCode");
            productInfo.ProducerName = rdr.GetString("ProducerName");
            productInfo.TrademarkName = rdr.GetString("TrademarkName");
            productInfo.ProductIntro = rdr.GetString("ProductIntro");
            productInfo.ProductExplain = rdr.GetString("ProductExplain");
            productInfo.ProductThumb = rdr.GetString("ProductThumb");
            productInfo.IsHot = rdr.GetBoolean("IsHot");
            productInfo.IsBest = rdr.GetBoolean("IsBest");
            productInfo.IsNew = rdr.GetBoolean("IsNew");
            productInfo.Stars = rdr.GetInt32("Stars");
            productInfo.Keyword = rdr.GetString("Keyword");
            productInfo.EnableBuyWhenOutofstock = rdr.GetBoolean("EnableBuyWhenOutofstock");
            productInfo.Minimum = rdr.GetInt32("Minimum");
            productInfo.MultiplePhoto = rdr.GetString("MultiplePhoto");
        }
    }
}
