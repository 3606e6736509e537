/*
 * Provides an instance view of one product as well as static operations on products. An instance
 * loaded by GetProductAllDataById holds the content record, the product row, its sub-products (one
 * per property combination) and its member-group prices. The static side saves products across the
 * content, product, price and stock tables, and builds SQL filter text with parameters for the
 * admin and member lists. It also expands property definitions into all their combinations and
 * bulk-imports products from .xls workbooks or delimited text, sending each row through Add. The
 * last import message is kept as shared state for a later read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Contents;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.Shop;
using ExcelDataReader;
using ExcelDataReader.Exceptions;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 商品：商品模型的内容（PE_CommonModel 与模型表）加上商品本身（PE_CommonProduct）、子商品与会员组价格。
    /// 实例以内容ID装载一件商品的全部数据。
    /// </summary>
    public sealed class Product
    {
        private static readonly IProduct dal = DataAccess.CreateProduct();

        /// <summary>
        /// Reads and writes the generic content record that a product extends. Update writes
        /// content through it directly, while Add goes through ContentManage.
        /// </summary>
        private static readonly IContentManage contentDal = DataAccess.CreateContentManage();

        /// <summary>
        /// 后台列表按字段搜索时可用的商品列
        /// </summary>
        private static readonly string[] s_SearchFields = { "ProductName", "ProductNum", "BarCode", "ProducerName", "TrademarkName", "ProductIntro", "Keyword" };

        /// <summary>
        /// These five fields are filled together by GetProductAllDataById. After the parameterless
        /// constructor they stay null until that call, so the properties return null before
        /// loading.
        /// </summary>
        private int m_GeneralId;
        private ProductInfo m_ProductInfo;
        private CommonModelInfo m_CommonModelInfo;
        private IList<ProductDataInfo> m_ProductDataInfoList;
        private IList<ProductPriceInfo> m_ProductPriceInfoList;

        /// <summary>
        /// 未装载商品的实例，由 GetProductAllDataById 装载
        /// </summary>
        public Product()
        {
        }

        /// <summary>
        /// 装载内容ID为 generalId 的商品
        /// </summary>
        public Product(int generalId)
        {
            GetProductAllDataById(generalId);
        }

        #region 实例

        /// <summary>
        /// 装载内容ID为 generalId 的商品：商品（Fields 为内容的一行全部字段）、内容的公共部分、子商品与会员组价格
        /// </summary>
        public void GetProductAllDataById(int generalId)
        {
            m_GeneralId = generalId;
            m_CommonModelInfo = ContentManage.GetCommonModelInfoById(generalId);
            // When no content record exists, a placeholder ProductInfo(true) is used without
            // querying products, because ItemId and TableName are what locate the product row.
            m_ProductInfo = m_CommonModelInfo.IsNull ? new ProductInfo(true) : dal.GetProductById(m_CommonModelInfo.ItemId, m_CommonModelInfo.TableName);
            // Fields is filled even for a missing product, from the content data of generalId.
            m_ProductInfo.Fields = contentDal.GetContentDataById(generalId, null);
            // Empty lists rather than null, so callers can enumerate sub-products and prices of a
            // missing product.
            if (m_ProductInfo.IsNull)
            {
                m_ProductDataInfoList = new List<ProductDataInfo>();
                m_ProductPriceInfoList = new List<ProductPriceInfo>();
            }
            else
            {
                // Sub-products and member prices are both looked up by the product id together
                // with its model table.
                m_ProductDataInfoList = dal.GetProductDataList(m_ProductInfo.ProductId, m_ProductInfo.TableName);
                m_ProductPriceInfoList = dal.GetProductPriceList(m_ProductInfo.ProductId, m_ProductInfo.TableName, string.Empty);
            }
        }

        /// <summary>
        /// 装载的商品
        /// </summary>
        public ProductInfo GetProductInfo()
        {
            return m_ProductInfo;
        }

        /// <summary>
        /// 装载的商品
        /// </summary>
        public ProductInfo ProductInfoData
        {
            get { return m_ProductInfo; }
        }

        /// <summary>
        /// 装载的商品的内容公共部分
        /// </summary>
        public CommonModelInfo CommonModelInfo
        {
            get { return m_CommonModelInfo; }
        }

        /// <summary>
        /// 装载的商品的子商品
        /// </summary>
        public IList<ProductDataInfo> ProductDataInfoList
        {
            get { return m_ProductDataInfoList; }
        }

        /// <summary>
        /// 装载的商品（整个商品，不分属性组合）的会员组价格
        /// </summary>
        public IList<ProductPriceInfo> ProductPriceInfoList
        {
            get { return m_ProductPriceInfoList; }
        }

        #endregion

        #region 增改

        /// <summary>
        /// 添加模型 modelId 的商品：内容数据（productInfo.Fields）存为内容，商品存入商品表，子商品与会员组价格随之保存，
        /// 各子商品的库存记入一张入库单。成功后 ProductId 为新商品的ID
        /// </summary>
        public static bool Add(int modelId, ProductInfo productInfo, IList<ProductDataInfo> productDataInfoList, IList<ProductPriceInfo> productPriceInfoList)
        {
            // The model's table name is needed further down, so an unknown model stops the method
            // before anything is written.
            ModelInfo modelInfo = ModelManager.GetCacheModelById(modelId);
            // The content record is saved first, because the product row takes the content's
            // GeneralId as its ProductId.
            if (modelInfo.IsNull || !ContentManage.Add(modelId, productInfo.Fields))
            {
                return false;
            }
            // Expects ContentManage.Add to leave a GeneralId row in Fields; Select(...)[0] throws
            // if there is none. Its value is converted to the int id.
            productInfo.ProductId = DataConverter.CLng(productInfo.Fields.Select("FieldName = 'GeneralId'")[0]["FieldValue"]);
            productInfo.TableName = modelInfo.TableName;
            // Product-level Stocks and AlarmNum are rebuilt from the sub-products before the row
            // is written, so any values the caller set are replaced.
            SumStocks(productInfo, productDataInfoList);
            // A false here returns at once, with the content record already saved.
            if (!dal.Add(productInfo))
            {
                return false;
            }
            dal.SaveProductData(productInfo.ProductId, productInfo.TableName, productDataInfoList);
            // A null price list is saved as an empty one.
            dal.SaveProductPrice(productInfo.ProductId, productInfo.TableName, productPriceInfoList ?? new List<ProductPriceInfo>());
            // Links the new content to any topics named in its SpecialId field.
            AddSpecialInfos(productInfo.ProductId, productInfo.Fields);

            // Every new product gets one stock-in record for its starting stock, even when all
            // sub-product stocks are 0.
            StockInfo stockInfo = new StockInfo();
            // The id is the current maximum plus one, e.g. 118 after 117.
            stockInfo.StockId = StockManage.GetMaxId() + 1;
            stockInfo.StockNum = StockItem.GetInStockNum();
            DataRow[] inputer = productInfo.Fields.Select("FieldName = 'Inputer'");
            // The inputer comes from the content fields when that row exists, and is empty
            // otherwise.
            stockInfo.Inputer = inputer.Length > 0 ? inputer[0]["FieldValue"].ToString() : string.Empty;
            stockInfo.InputTime = DateTime.Now;
            stockInfo.StockType = StockType.InStock;
            stockInfo.Remark = "商品[" + productInfo.ProductName + "]库存初始";
            IList<StockItemInfo> stockItemInfoList = new List<StockItemInfo>();
            // One stock line per sub-product, so four property combinations give four lines and a
            // one-entry list gives one.
            foreach (ProductDataInfo dataInfo in productDataInfoList)
            {
                StockItemInfo stockItemInfo = new StockItemInfo();
                stockItemInfo.Amount = dataInfo.Stocks;
                // A sub-product with no property value stands for the product itself and takes the
                // product price; the others take their own price.
                stockItemInfo.Price = string.IsNullOrEmpty(dataInfo.PropertyValue) ? productInfo.PriceInfo.Price : dataInfo.PriceInfo.Price;
                stockItemInfo.ProductId = productInfo.ProductId;
                stockItemInfo.TableName = productInfo.TableName;
                // A null property becomes empty, the same key that AddStocks(productId, num) uses
                // for products without properties.
                stockItemInfo.Property = dataInfo.PropertyValue ?? string.Empty;
                stockItemInfo.ProductNum = productInfo.ProductNum;
                stockItemInfo.Unit = productInfo.Unit;
                stockItemInfo.ProductName = productInfo.ProductName;
                stockItemInfoList.Add(stockItemInfo);
            }
            // StockItem.Add runs only if the stock header was saved, and both must succeed for
            // true.
            return StockManage.Add(stockInfo) && StockItem.Add(stockItemInfoList, stockInfo.StockId);
        }

        /// <summary>
        /// 修改内容ID为 generalId 的商品：内容数据、商品、子商品（已有属性组合的库存不变）与会员组价格
        /// </summary>
        public static bool Update(int generalId, ProductInfo productInfo, IList<ProductDataInfo> productDataInfoList, IList<ProductPriceInfo> productPriceInfoList)
        {
            // generalId must name an existing content record; its ItemId and TableName identify
            // the product row to update.
            CommonModelInfo commonModelInfo = ContentManage.GetCommonModelInfoById(generalId);
            if (commonModelInfo.IsNull || !contentDal.Update(generalId, productInfo.Fields, null))
            {
                return false;
            }
            // ProductId and TableName come from the content record, replacing whatever productInfo
            // carried.
            productInfo.ProductId = commonModelInfo.ItemId;
            productInfo.TableName = commonModelInfo.TableName;
            // As in Add, Stocks and AlarmNum are rebuilt from the sub-products passed in.
            SumStocks(productInfo, productDataInfoList);
            if (!dal.Update(productInfo))
            {
                return false;
            }
            // Topics are linked under generalId here.
            AddSpecialInfos(generalId, productInfo.Fields);
            // SaveProductPrice is skipped when SaveProductData fails, and the result is true only
            // when both succeed.
            return dal.SaveProductData(productInfo.ProductId, productInfo.TableName, productDataInfoList)
                && dal.SaveProductPrice(productInfo.ProductId, productInfo.TableName, productPriceInfoList ?? new List<ProductPriceInfo>());
        }

        /// <summary>
        /// 订单中此商品的名称改为 productName
        /// </summary>
        public static bool UpdateOrderItem(int productId, string productName)
        {
            return dal.UpdateOrderItem(productId, productName);
        }

        /// <summary>
        /// 商品（ID以逗号分隔）开始或停止销售
        /// </summary>
        public static bool SetSale(string productIds, bool value)
        {
            // All four flag setters share dal.SetFlag and differ only in the column name they
            // pass: EnableSale, IsHot, IsBest or IsNew.
            return dal.SetFlag(productIds, "EnableSale", value);
        }

        /// <summary>
        /// 商品（ID以逗号分隔）设为或取消热卖
        /// </summary>
        public static bool SetHot(string productIds, bool value)
        {
            return dal.SetFlag(productIds, "IsHot", value);
        }

        /// <summary>
        /// 商品（ID以逗号分隔）设为或取消精品
        /// </summary>
        public static bool SetBest(string productIds, bool value)
        {
            return dal.SetFlag(productIds, "IsBest", value);
        }

        /// <summary>
        /// 商品（ID以逗号分隔）设为或取消新品
        /// </summary>
        public static bool SetNew(string productIds, bool value)
        {
            return dal.SetFlag(productIds, "IsNew", value);
        }

        /// <summary>
        /// 没有属性的商品的库存增加 num（可为负）
        /// </summary>
        public static bool AddStocks(int productId, int num)
        {
            // An empty property selects the product without a combination, matching the empty
            // Property that Add gives such stock lines.
            return dal.AddStocks(productId, num, string.Empty);
        }

        /// <summary>
        /// 商品与其属性组合为 property 的子商品的库存增加 num（可为负）
        /// </summary>
        public static bool AddStocks(int productId, int num, string property)
        {
            // OrderItem.DeleteByItemId calls this with a line's Property to return its amount to
            // the matching sub-product.
            return dal.AddStocks(productId, num, property);
        }

        #endregion

        #region 查

        /// <summary>
        /// 按ID取得商品，没有时 IsNull 为 true
        /// </summary>
        public static ProductInfo GetProductById(int productId)
        {
            // Passes null as the table name, unlike the two-argument overload.
            return dal.GetProductById(productId, null);
        }

        /// <summary>
        /// 按ID与模型表取得商品，没有时 IsNull 为 true
        /// </summary>
        public static ProductInfo GetProductById(int productId, string tableName)
        {
            return dal.GetProductById(productId, tableName);
        }

        /// <summary>
        /// 会员 userName 买过的还在的商品，新买的在前，每种一次
        /// </summary>
        public static IList<ProductInfo> GetBuyListByUserName(string userName)
        {
            IList<ProductInfo> list = new List<ProductInfo>();
            // Keys join table name and id, e.g. "Table,12", so each product is fetched once even
            // when it was bought in many orders.
            var seen = new HashSet<string>();
            foreach (UserOrderCommonInfo item in Order.GetOrderItemList(userName))
            {
                // Lines without a table name are present lines, as OrderItem.DeleteByItemId treats
                // them, and are skipped. seen.Add returns false for a key already met, which skips
                // repeats.
                if (!string.IsNullOrEmpty(item.TableName) && seen.Add(item.TableName + "," + item.ProductId))
                {
                    ProductInfo productInfo = GetProductById(item.ProductId, item.TableName);
                    // Products that no longer exist come back with IsNull true and are left out.
                    if (!productInfo.IsNull)
                    {
                        list.Add(productInfo);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 浏览记录（以逗号分隔的商品ID）中还在的商品，按记录的顺序
        /// </summary>
        public static IList<ProductInfo> GetListByViewProductLog(string productIds)
        {
            IList<ProductInfo> list = new List<ProductInfo>();
            // Null or empty input gives an empty list. Empty entries from doubled commas are
            // dropped, but an id listed twice is fetched and listed twice.
            foreach (string id in (productIds ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                ProductInfo productInfo = GetProductById(DataConverter.CLng(id));
                if (!productInfo.IsNull)
                {
                    list.Add(productInfo);
                }
            }
            return list;
        }

        /// <summary>
        /// 是否已有此编号的商品
        /// </summary>
        public static bool IsExistSameProductNum(string productNum)
        {
            return dal.IsExistSameProductNum(productNum);
        }

        /// <summary>
        /// 新的商品编号：现在的时间（年月日时分秒）加两位序号，与已有的编号不同
        /// </summary>
        public static string GetNewProductNumber()
        {
            // The prefix is 14 digits of local time down to the second.
            string prefix = DateTime.Now.ToString("yyyyMMddHHmmss");
            // Tries suffixes 01 to 99 with one query each and returns the first unused one; if 01
            // and 02 are taken, prefix plus 03 is returned.
            for (int i = 1; i < 100; i++)
            {
                string productNum = prefix + i.ToString("00");
                if (!dal.IsExistSameProductNum(productNum))
                {
                    return productNum;
                }
            }
            // When all 99 are taken, the current milliseconds (three digits) are appended instead,
            // with no further check.
            return prefix + DateTime.Now.ToString("fff");
        }

        /// <summary>
        /// 属性组合为 property 的子商品的库存
        /// </summary>
        public static int GetStockByProperty(int productId, string property)
        {
            return dal.GetStockByProperty(productId, property);
        }

        /// <summary>
        /// 有 presentId 这一促销赠品的商品是否存在
        /// </summary>
        public static bool ExistsPresent(int presentId)
        {
            return dal.ExistsPresent(presentId);
        }

        /// <summary>
        /// 商品的链接内容所在的栏目ID，以逗号分隔
        /// </summary>
        public static string GetInfoIdListByItemId(int generalId)
        {
            return dal.GetInfoIdListByItemId(generalId);
        }

        /// <summary>
        /// 后台商品列表。searchType 为 "SpeedSearch" 时 keyword 为快速查看的代码（见 GetCodeFilter），否则为要搜索的商品列；
        /// listType 大于 0 时只列此天数内更新的；status 100 为回收站外的全部，其他为此状态；productType 与 productStatus 也是快速查看的代码
        /// </summary>
        public static IList<ProductDetailInfo> GetProductsList(int startRowIndexId, int maxNumberRows, string searchType, string keyword, int nodeId, int modelId,
            int listType, int status, int productType, int productStatus)
        {
            Parameters parameters = new Parameters();
            // Status 100 stands for every status above -3; any other value must match exactly.
            StringBuilder filter = new StringBuilder(status == 100 ? "C.Status > -3" : "C.Status = " + status);
            if (nodeId > 0)
            {
                NodeInfo nodeInfo = Nodes.GetCacheNodeById(nodeId);
                // Uses the node's ArrChildId list when it is non-empty, and just nodeId otherwise.
                filter.Append(" AND C.NodeID IN (").Append(DBHelper.ToValidId(string.IsNullOrEmpty(nodeInfo.ArrChildId) ? nodeId.ToString() : nodeInfo.ArrChildId)).Append(")");
            }
            if (modelId > 0)
            {
                filter.Append(" AND C.ModelID = ").Append(modelId);
            }
            if (listType > 0)
            {
                // Covers listType days counting today: 1 starts at midnight today, and 7 starts
                // six days before today.
                filter.Append(" AND C.UpdateTime >= @UpdateTime");
                parameters.AddInParameter("@UpdateTime", DbType.DateTime, DateTime.Today.AddDays(1 - listType));
            }
            if (searchType == "SpeedSearch")
            {
                // For SpeedSearch the keyword is a number code that GetCodeFilter turns into a
                // condition.
                filter.Append(GetCodeFilter(DataConverter.CLng(keyword)));
            }
            else if (Array.IndexOf(s_SearchFields, searchType) >= 0 && !string.IsNullOrEmpty(keyword))
            {
                // searchType reaches the SQL text as a column name only after matching an entry in
                // s_SearchFields. The keyword goes in as @Keyword, wrapped in % for a contains
                // match. Any other searchType, or an empty keyword, adds no search condition.
                filter.Append(" AND P.").Append(searchType).Append(" LIKE @Keyword");
                parameters.AddInParameter("@Keyword", DbType.String, "%" + keyword + "%");
            }
            // productType and productStatus are also quick-view codes; 0 or an unknown code adds
            // nothing, so both can be combined with a search.
            filter.Append(GetCodeFilter(productType)).Append(GetCodeFilter(productStatus));
            return dal.GetProductsList(startRowIndexId, maxNumberRows, filter.ToString(), parameters);
        }

        /// <summary>
        /// 会员 userName 录入的商品（回收站外），nodeId 大于 0 时只列此栏目及其子栏目的
        /// </summary>
        public static IList<ProductDetailInfo> GetProductsListByUserName(int startRowIndexId, int maxNumberRows, string userName, int nodeId)
        {
            Parameters parameters = new Parameters();
            // Starts from the same status rule as status 100 in GetProductsList, narrowed to the
            // rows this member entered.
            StringBuilder filter = new StringBuilder("C.Status > -3 AND C.Inputer = @Inputer");
            parameters.AddInParameter("@Inputer", DbType.String, userName);
            if (nodeId > 0)
            {
                NodeInfo nodeInfo = Nodes.GetCacheNodeById(nodeId);
                // Same node expansion as in GetProductsList.
                filter.Append(" AND C.NodeID IN (").Append(DBHelper.ToValidId(string.IsNullOrEmpty(nodeInfo.ArrChildId) ? nodeId.ToString() : nodeInfo.ArrChildId)).Append(")");
            }
            return dal.GetProductsList(startRowIndexId, maxNumberRows, filter.ToString(), parameters);
        }

        /// <summary>
        /// 上一次会员商品列表查询的记录总数
        /// </summary>
        public static int GetTotalOfProductsByUserName(string userName, int nodeId)
        {
            return dal.GetTotalOfProducts();
        }

        /// <summary>
        /// 上一次列表查询的记录总数（ObjectDataSource 在 GetProductsList 之后以同样的参数调用）
        /// </summary>
        public static int GetTotalOfProducts(string searchType, string keyword, int nodeId, int modelId, int listType, int status, int productType, int productStatus)
        {
            return dal.GetTotalOfProducts();
        }

        /// <summary>
        /// 上一次列表查询的记录总数
        /// </summary>
        public static int GetTotalOfProducts()
        {
            return dal.GetTotalOfProducts();
        }

        /// <summary>
        /// 前台搜索：销售中的商品，baseTable 为商品公共列（Name、Value、Type 列；LowPrice、HighPrice 为价格范围）的条件，
        /// fieldTable 为模型表 tableName（为空时不限模型）的字段条件
        /// </summary>
        public static IList<ProductInfo> GetListBySearch(int startRowIndexId, int maxNumberRows, string tableName, DataTable baseTable, DataTable fieldTable)
        {
            return dal.GetListBySearch(startRowIndexId, maxNumberRows, tableName, baseTable, fieldTable);
        }

        /// <summary>
        /// 需补货的商品：searchType 0 为库存少于已订购数的子商品，1 为库存达到报警下限的子商品
        /// </summary>
        public static IList<FillProductInfo> GetFillProducdtList(int startRowIndexId, int maxNumberRows, int searchType)
        {
            return dal.GetFillProductList(startRowIndexId, maxNumberRows, searchType);
        }

        /// <summary>
        /// 选择商品时的列表：模型 modelId（0 为所有模型）中回收站外、名称含 productName 的商品，
        /// productType 为商品类型的值（以逗号分隔，为空时不限）；之后 GetTotalOfProducts 为总数
        /// </summary>
        public static IList<ProductInfo> GetProductInfoList(int modelId, int startRowIndexId, int maxNumberRows, string productName, string productType)
        {
            Parameters parameters = new Parameters();
            StringBuilder filter = new StringBuilder("C.Status > -3");
            if (modelId > 0)
            {
                filter.Append(" AND C.ModelID = ").Append(modelId);
            }
            if (!string.IsNullOrEmpty(productName))
            {
                filter.Append(" AND P.ProductName LIKE @ProductName");
                parameters.AddInParameter("@ProductName", DbType.String, "%" + productName + "%");
            }
            // productType is written into the SQL as an IN list, so it is used only when
            // DataValidator.IsValidId accepts it; otherwise no type condition is added.
            if (!string.IsNullOrEmpty(productType) && DataValidator.IsValidId(productType))
            {
                filter.Append(" AND P.ProductType IN (").Append(productType).Append(")");
            }
            // Copies the detail rows into a list typed as ProductInfo.
            return new List<ProductInfo>(dal.GetProductsList(startRowIndexId, maxNumberRows, filter.ToString(), parameters));
        }

        /// <summary>
        /// 批量修改时可选的商品（内容ID与名称）：模型 modelId 中回收站外的商品，searchType 1 为名称含 keyword，
        /// 2 为内容ID在 keyword 与 keyword2 之间，3 为零售价在 keyword 与 keyword2 之间，4 为编号含 keyword，其他为全部
        /// </summary>
        public static IDictionary<int, string> GetProductList(int modelId, int searchType, string keyword, string keyword2)
        {
            Parameters parameters = new Parameters();
            // Always limited to one model and to LinkType 0, whatever the searchType.
            StringBuilder filter = new StringBuilder("C.Status > -3 AND C.LinkType = 0 AND C.ModelID = ").Append(modelId);
            switch (searchType)
            {
                case 1:
                // Name and number searches share one contains-match parameter and differ only in
                // the column.
                case 4:
                    filter.Append(searchType == 1 ? " AND P.ProductName LIKE @Keyword" : " AND P.ProductNum LIKE @Keyword");
                    parameters.AddInParameter("@Keyword", DbType.String, "%" + keyword + "%");
                    break;
                case 2:
                    // BETWEEN includes both ends, so keyword 10 and keyword2 20 select ids 10
                    // through 20.
                    filter.Append(" AND C.GeneralID BETWEEN @Low AND @High");
                    parameters.AddInParameter("@Low", DbType.Int32, DataConverter.CLng(keyword));
                    parameters.AddInParameter("@High", DbType.Int32, DataConverter.CLng(keyword2));
                    break;
                case 3:
                    filter.Append(" AND P.Price BETWEEN @Low AND @High");
                    // Prices are converted with CDecimal and sent as Currency. A searchType not
                    // listed adds no condition and lists the whole model.
                    parameters.AddInParameter("@Low", DbType.Currency, DataConverter.CDecimal(keyword));
                    parameters.AddInParameter("@High", DbType.Currency, DataConverter.CDecimal(keyword2));
                    break;
            }
            IDictionary<int, string> products = new Dictionary<int, string>();
            foreach (ProductDetailInfo detailInfo in dal.GetProductsList(0, 0, filter.ToString(), parameters))
            {
                // Keyed by content id, so a repeated id overwrites the earlier name instead of
                // throwing.
                products[detailInfo.GeneralId] = detailInfo.ProductName;
            }
            return products;
        }

        /// <summary>
        /// 选择商品时的列表：所有模型中回收站外、名称含 productName 的商品
        /// </summary>
        public static IList<ProductInfo> GetProductInfoList(int startRowIndexId, int maxNumberRows, string productName, string productType)
        {
            // Same as the main overload with modelId 0, which adds no model condition.
            return GetProductInfoList(0, startRowIndexId, maxNumberRows, productName, productType);
        }

        #endregion

        #region 商品性质与属性

        /// <summary>
        /// 商品性质 characters 中是否含有 character
        /// </summary>
        public static bool CharacterIsExists(ProductCharacter characters, ProductCharacter character)
        {
            // Both tests are needed, because with character 0 the mask test alone is always true.
            // For example, characters 5 (flags 1 and 4) gives true for 4 and false for 2.
            return (characters & character) == character && character != 0;
        }

        /// <summary>
        /// 库存计算方式的名称
        /// </summary>
        public static string GetStocksProjectName(StocksProject stocksProject)
        {
            // Only the value 1 gives 预订库存; every other value, including undefined ones, gives
            // 实际库存.
            return (int)stocksProject == 1 ? "预订库存" : "实际库存";
        }

        /// <summary>
        /// 商品属性（Properties：每行 "属性名$$$值1|值2"，样式的值为 "名称$图片"）的全部组合，各值以逗号分隔
        /// </summary>
        public static IList<string> GetProductPropertiesList(string properties)
        {
            return GetProductPropertiesList(properties, ',');
        }

        /// <summary>
        /// 商品属性（Properties）的全部组合，各值以 separator 分隔
        /// </summary>
        public static IList<string> GetProductPropertiesList(string properties, char separator)
        {
            IList<string> valuesList = new List<string>();
            // Lines are split on \n only; a trailing \r stays on the line until the Trim on the
            // value part removes it.
            foreach (string line in (properties ?? string.Empty).Split('\n'))
            {
                // Splits at the first $$$ only. A line without $$$, or with nothing after it, is
                // skipped.
                string[] parts = line.Split(new[] { "$$$" }, 2, StringSplitOptions.None);
                if (parts.Length == 2 && parts[1].Trim().Length > 0)
                {
                    StringBuilder values = new StringBuilder();
                    foreach (string value in parts[1].Trim().Split('|'))
                    {
                        // For a style value only the part before the first $ is kept, e.g.
                        // "Red$red.gif" gives "Red".
                        StringHelper.AppendString(values, value.Split('$')[0], "|");
                    }
                    valuesList.Add(values.ToString());
                }
            }
            // valuesList holds one "a|b" string per property in line order, which Combine expands.
            return Combine(valuesList, separator);
        }

        /// <summary>
        /// 各属性的值（每项为 "值1|值2"）的全部组合，各值以逗号分隔，如 "红|绿" 与 "S|M" 得 "红,S"、"红,M"、"绿,S"、"绿,M"
        /// </summary>
        public static IList<string> GetProductPropertiesList(IList<string> propertiesList)
        {
            // Here the caller supplies the "a|b" strings directly, without any $$$ or $ parsing.
            return Combine(propertiesList, ',');
        }

        /// <summary>
        /// Builds the cross product one property at a time. With "红|绿" then "S|M", the first pass
        /// gives 红 and 绿. The second joins each value to every earlier prefix, value by value,
        /// giving 红,S, 绿,S, 红,M, 绿,M. A property with no non-empty values leaves the result
        /// unchanged, and an empty valuesList gives an empty list.
        /// </summary>
        private static IList<string> Combine(IList<string> valuesList, char separator)
        {
            IList<string> result = new List<string>();
            foreach (string values in valuesList)
            {
                IList<string> next = new List<string>();
                foreach (string value in values.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Only the first property that has values seeds the list; for later ones
                    // result is non-empty and this branch is skipped.
                    if (result.Count == 0)
                    {
                        next.Add(value);
                    }
                    foreach (string prefix in result)
                    {
                        next.Add(prefix + separator + value);
                    }
                }
                if (next.Count > 0)
                {
                    result = next;
                }
            }
            return result;
        }

        #endregion

        /// <summary>
        /// 快速查看的代码对应的条件：1 销售中，2 已停售，23 与 29 库存达到报警下限，24 特价，25 热卖，26 新品，27 精品，
        /// 28 促销，30 库存减去已订购数达到报警下限，31 两种库存之一报警，32 批发；其他为不限
        /// </summary>
        private static string GetCodeFilter(int code)
        {
            // Each condition starts with " AND " so it can be appended to a base filter. 0 and any
            // unlisted code give an empty string, and 23 and 29 give the same condition.
            switch (code)
            {
                case 1:
                    return " AND P.EnableSale = 1";
                case 2:
                    return " AND P.EnableSale = 0";
                case 23:
                case 29:
                    return " AND P.Stocks <= P.AlarmNum";
                case 24:
                    // The enum is written into the SQL as its number.
                    return " AND P.ProductType = " + (int)ProductType.特价;
                case 25:
                    return " AND P.IsHot = 1";
                case 26:
                    return " AND P.IsNew = 1";
                case 27:
                    return " AND P.IsBest = 1";
                case 28:
                    return " AND P.SalePromotionType > 0";
                case 30:
                    return " AND P.Stocks - P.OrderNum <= P.AlarmNum";
                case 31:
                    return " AND (P.Stocks <= P.AlarmNum OR P.Stocks - P.OrderNum <= P.AlarmNum)";
                case 32:
                    return " AND P.EnableWholesale = 1";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 商品的库存为各子商品库存之和，报警下限为各子商品报警下限之和
        /// </summary>
        private static void SumStocks(ProductInfo productInfo, IList<ProductDataInfo> productDataInfoList)
        {
            // Totals start from 0, so an empty list gives Stocks 0 and AlarmNum 0. Sub-products
            // with stocks 5 and 3 and alarms 1 and 2 give 8 and 3.
            productInfo.Stocks = 0;
            productInfo.AlarmNum = 0;
            foreach (ProductDataInfo dataInfo in productDataInfoList)
            {
                productInfo.Stocks += dataInfo.Stocks;
                productInfo.AlarmNum += dataInfo.AlarmNum;
            }
        }

        /// <summary>
        /// 内容数据中 SpecialId 字段所列的专题（以逗号分隔）加入此内容
        /// </summary>
        private static void AddSpecialInfos(int generalId, DataTable contentData)
        {
            DataRow[] special = contentData.Select("FieldName = 'SpecialId'");
            // Nothing happens when the field is missing or empty; otherwise the raw comma list is
            // handed to Special.
            if (special.Length > 0 && !string.IsNullOrEmpty(special[0]["FieldValue"].ToString()))
            {
                Special.AddContentToSpecialInfoByGeneralId(generalId, special[0]["FieldValue"].ToString());
            }
        }

        /// <summary>
        /// 商品的已订购数量加上 num
        /// </summary>
        public static bool AddOrderNum(int productId, string tableName, int num)
        {
            // An empty property addresses the product without a combination, as
            // AddStocks(productId, num) does.
            return dal.AddOrderNum(productId, tableName, string.Empty, num);
        }

        /// <summary>
        /// 商品及其属性组合 property 的已订购数量加上 num（发货时为负）
        /// </summary>
        public static bool AddOrderNum(int productId, string tableName, string property, int num)
        {
            return dal.AddOrderNum(productId, tableName, property, num);
        }

        /// <summary>
        /// 商品的购买次数加一
        /// </summary>
        public static bool AddBuyTimes(int productId, string tableName, string property)
        {
            // AddBuyTimes and MinusBuyTimes share one data-layer call and pass +1 or -1.
            return dal.AddBuyTimes(productId, tableName, property, 1);
        }

        /// <summary>
        /// 商品的购买次数减一（退货）
        /// </summary>
        public static bool MinusBuyTimes(int productId, string tableName, string property)
        {
            return dal.AddBuyTimes(productId, tableName, property, -1);
        }

        /// <summary>
        /// 订单中商品的销售类型的说明：2 促销赠品，3 满额换购，4 批发，其余（正常销售）为空
        /// </summary>
        public static string ShowProductType(int saleType)
        {
            switch (saleType)
            {
                case 2:
                    return "（赠品）";
                case 3:
                    return "（换购）";
                case 4:
                    return "（批发）";
                default:
                    return string.Empty;
            }
        }

        #region 导入

        /// <summary>
        /// Shared by every caller and replaced by each BatchImport run, including its early return
        /// when the file cannot be read.
        /// </summary>
        private static string s_MessgeOfBatchImport = string.Empty;

        /// <summary>
        /// 上一次批量导入中未能导入的商品的说明
        /// </summary>
        public static string MessgeOfBatchImport
        {
            get { return s_MessgeOfBatchImport; }
        }

        /// <summary>
        /// 获取Excel标题：第一项为"不导入此项"，其后为工作表 sheet1 的列名；读不出的文件（不是 .xls 工作簿）只有第一项
        /// </summary>
        public static ArrayList GetExcelFields(string excelSource)
        {
            ArrayList listFile = new ArrayList();
            // BatchImport skips any header whose FieldValueName equals this first entry, so
            // choosing it leaves a field out.
            listFile.Add("不导入此项");
            // The remaining entries are sheet1's first-row texts in order; on a null sheet only
            // the first entry is returned.
            DataTable sheet = ReadExcelSheet(excelSource);
            if (sheet != null)
            {
                foreach (DataColumn column in sheet.Columns)
                {
                    listFile.Add(column.ColumnName);
                }
            }
            return listFile;
        }

        /// <summary>
        /// 批量导入商品：文件的每一行存为栏目 nodeId 中模型 modelId 的一件商品（销售中，加入专题 specialIds），返回导入的个数；
        /// 未能导入的行记在 MessgeOfBatchImport。fileType 为 xls 时读工作表 sheet1（首行为列名），否则为文本：
        /// fileFormat 2 为 Unicode 的制表符分隔，其余为系统默认编码的逗号分隔，首行为标题。
        /// headersTable 的每行为一个字段：FieldValueName 为列（xls 为列名，文本为列序号；-1 或"不导入此项"为不导入），
        /// FieldName 为商品字段名，模型字段为其字段名加 _F
        /// </summary>
        public static int BatchImport(DataTable headersTable, string filePath, string specialIds, int nodeId, int modelId, string fileType, string fileFormat)
        {
            StringBuilder message = new StringBuilder();
            // xls files are read by sheet name, and everything else as delimited text. Only a null
            // from ReadExcelSheet stops the import here, because ReadTextFile returns a table.
            DataTable rows = fileType == "xls" ? ReadExcelSheet(filePath) : ReadTextFile(filePath, fileFormat);
            if (rows == null)
            {
                s_MessgeOfBatchImport = "<li>获取Excel文件信息数据失败，请检查路径是否正确！</li>";
                return 0;
            }
            // Model fields are loaded once and searched for each _F header.
            IList<FieldInfo> fieldList = Field.GetFieldList(modelId, false);
            int count = 0;
            for (int i = 0; i < rows.Rows.Count; i++)
            {
                // Each data row builds a fresh product, a single sub-product that holds Stocks and
                // AlarmNum, and a content table with the four columns that AddContentRow fills.
                ProductInfo productInfo = new ProductInfo();
                productInfo.EnableSale = true;
                productInfo.EnableSingleSell = true;
                ProductDataInfo productDataInfo = new ProductDataInfo();
                DataTable contentData = new DataTable();
                contentData.Columns.Add("FieldName");
                contentData.Columns.Add("FieldValue");
                contentData.Columns.Add("FieldType");
                contentData.Columns.Add("FieldLevel");
                foreach (DataRow header in headersTable.Rows)
                {
                    string column = header["FieldValueName"].ToString();
                    string fieldName = header["FieldName"].ToString();
                    // -1 and 不导入此项 are the two skip markers, since text imports give column
                    // ordinals and xls imports give column names.
                    if (column == "-1" || column == "不导入此项" || string.IsNullOrEmpty(fieldName))
                    {
                        continue;
                    }
                    // xls cells are found by column name and text cells by ordinal, so
                    // FieldValueName "2" reads the third column.
                    object cell = fileType == "xls" ? rows.Rows[i][column] : rows.Rows[i][DataConverter.CLng(column)];
                    string value = cell.ToString().Trim();
                    // Names ending in _F are model-table fields. The header is matched against
                    // each model field name plus _F, and the value is stored as a content row with
                    // that field's type and level. A name with no matching model field is dropped.
                    if (fieldName.EndsWith("_F", StringComparison.Ordinal))
                    {
                        foreach (FieldInfo fieldInfo in fieldList)
                        {
                            if (fieldInfo.FieldName + "_F" == fieldName)
                            {
                                AddContentRow(contentData, fieldInfo.FieldName, value, fieldInfo.FieldType, fieldInfo.FieldLevel);
                            }
                        }
                        continue;
                    }
                    // Other names set product or sub-product values; names that SetImportField
                    // does not list are ignored.
                    SetImportField(productInfo, productDataInfo, fieldName, value);
                }
                // Rows are numbered from 1 among data rows, so the header row is not counted in
                // the message.
                if (string.IsNullOrEmpty(productInfo.ProductName))
                {
                    message.Append("<li>第" + (i + 1) + "条商品没有商品名称，未导入！</li>");
                    continue;
                }
                // Added for every imported product: the node, the title from the product name,
                // status 99, the topics and the current administrator as inputer, which needs a
                // logged-in admin in PEContext.Current.
                AddContentRow(contentData, "NodeId", nodeId.ToString(), FieldType.NodeType, 0);
                AddContentRow(contentData, "Title", productInfo.ProductName, FieldType.Title, 0);
                AddContentRow(contentData, "Status", "99", FieldType.Status, 0);
                AddContentRow(contentData, "SpecialId", specialIds, FieldType.SpecialType, 0);
                AddContentRow(contentData, "Inputer", PEContext.Current.Admin.UserName, FieldType.Text, 0);
                productInfo.Fields = ContentManage.GetNewContentData(contentData);
                // With one sub-product, SumStocks makes its Stocks and AlarmNum the product
                // totals, and Add records them in a stock-in entry. The null price list becomes an
                // empty one.
                if (Add(modelId, productInfo, new List<ProductDataInfo> { productDataInfo }, null))
                {
                    count++;
                }
                else
                {
                    message.Append("<li>第" + (i + 1) + "条商品" + productInfo.ProductName + "导入失败！</li>");
                }
            }
            s_MessgeOfBatchImport = message.ToString();
            return count;
        }

        /// <summary>
        /// 导入的一个商品字段的值
        /// </summary>
        private static void SetImportField(ProductInfo productInfo, ProductDataInfo productDataInfo, string fieldName, string value)
        {
            // Matching is exact and case-sensitive, and Price_Market maps to PriceMarket. Stocks
            // and AlarmNum go to the sub-product, because Add rebuilds product totals from the
            // sub-products.
            switch (fieldName)
            {
                case "ProductName":
                    productInfo.ProductName = value;
                    break;
                case "ProductNum":
                    productInfo.ProductNum = value;
                    break;
                case "Unit":
                    productInfo.Unit = value;
                    break;
                case "Price":
                    productInfo.PriceInfo.Price = DataConverter.CDecimal(value);
                    break;
                case "PriceMember":
                    productInfo.PriceInfo.PriceMember = DataConverter.CDecimal(value);
                    break;
                case "PriceAgent":
                    productInfo.PriceInfo.PriceAgent = DataConverter.CDecimal(value);
                    break;
                case "Price_Market":
                    productInfo.PriceMarket = DataConverter.CDecimal(value);
                    break;
                case "Weight":
                    productInfo.Weight = DataConverter.CDouble(value);
                    break;
                case "Stocks":
                    productDataInfo.Stocks = DataConverter.CLng(value);
                    break;
                case "AlarmNum":
                    productDataInfo.AlarmNum = DataConverter.CLng(value);
                    break;
                case "ProducerName":
                    productInfo.ProducerName = value;
                    break;
                case "TrademarkName":
                    productInfo.TrademarkName = value;
                    break;
                case "BarCode":
                    productInfo.BarCode = value;
                    break;
                case "ProductIntro":
                    productInfo.ProductIntro = value;
                    break;
                case "ProductExplain":
                    productInfo.ProductExplain = value;
                    break;
                case "Stars":
                    productInfo.Stars = DataConverter.CLng(value);
                    break;
            }
        }

        /// <summary>
        /// Appends one row of name, value, type and level, the shape used for the content data in
        /// BatchImport.
        /// </summary>
        private static void AddContentRow(DataTable contentData, string fieldName, string fieldValue, FieldType fieldType, int fieldLevel)
        {
            DataRow row = contentData.NewRow();
            row["FieldName"] = fieldName;
            row["FieldValue"] = fieldValue;
            row["FieldType"] = fieldType;
            row["FieldLevel"] = fieldLevel;
            contentData.Rows.Add(row);
        }

        /// <summary>
        /// Excel 文件（.xls 工作簿）的工作表 sheet1，首行为列名，各格读为文本；读不出时为 null。
        /// Mono 没有 OleDb（Jet 的 Excel 驱动），工作簿由 ExcelDataReader 读出
        /// </summary>
        private static DataTable ReadExcelSheet(string excelSource)
        {
            try
            {
                // File errors such as a missing file are not caught here; only
                // ExcelReaderException becomes null.
                using (FileStream stream = File.OpenRead(excelSource))
                using (IExcelDataReader reader = ExcelReaderFactory.CreateBinaryReader(stream))
                {
                    // Moves through the workbook's sheets until one is named sheet1 in any case,
                    // and returns null if none is.
                    while (string.Compare(reader.Name, "sheet1", StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        if (!reader.NextResult())
                        {
                            return null;
                        }
                    }
                    DataTable table = new DataTable();
                    while (reader.Read())
                    {
                        // The first row read gives the column names and fixes the column count,
                        // and later rows read only that many cells.
                        if (table.Columns.Count == 0)
                        {
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                // Two identical header texts make Columns.Add throw
                                // DuplicateNameException, which this method does not catch.
                                table.Columns.Add(Convert.ToString(reader.GetValue(i)));
                            }
                            continue;
                        }
                        DataRow row = table.NewRow();
                        for (int i = 0; i < table.Columns.Count; i++)
                        {
                            // Convert.ToString turns null and DBNull cells into empty strings, so
                            // every cell is stored as text.
                            row[i] = Convert.ToString(reader.GetValue(i));
                        }
                        table.Rows.Add(row);
                    }
                    // A sheet with no rows gives an empty table with no columns.
                    return table;
                }
            }
            catch (ExcelReaderException)
            {
                // A file that ExcelDataReader cannot read as a binary workbook ends up as null,
                // which both GetExcelFields and BatchImport check for.
                return null;
            }
        }

        /// <summary>
        /// 文本文件中标题行以下的各行，各列去掉引号：fileFormat 2 为 Unicode 的制表符分隔，其余为系统默认编码的逗号分隔
        /// </summary>
        private static DataTable ReadTextFile(string filePath, string fileFormat)
        {
            // fileFormat "2" selects tab and Encoding.Unicode (UTF-16); any other value selects
            // comma and Encoding.Default.
            char separator = fileFormat == "2" ? '\t' : ',';
            // The whole file is read at once and split on \n, so each line keeps any \r until it
            // is trimmed below.
            string[] lines = File.ReadAllText(filePath, fileFormat == "2" ? Encoding.Unicode : Encoding.Default).Split('\n');
            DataTable table = new DataTable();
            // Only the number of header cells matters: it sets how many default-named columns the
            // table gets.
            foreach (string header in lines[0].Split(separator))
            {
                table.Columns.Add();
            }
            for (int i = 1; i < lines.Length; i++)
            {
                // Blank or whitespace-only lines, such as the one after a final newline, are
                // skipped.
                if (lines[i].Trim().Length == 0)
                {
                    continue;
                }
                DataRow row = table.NewRow();
                // Cells beyond the header's count are dropped, and missing ones stay DBNull, which
                // BatchImport reads as an empty string.
                string[] cells = lines[i].TrimEnd('\r').Split(separator);
                for (int j = 0; j < cells.Length && j < table.Columns.Count; j++)
                {
                    // Double quotes are removed wherever they appear in the cell.
                    row[j] = cells[j].Replace("\"", "");
                }
                table.Rows.Add(row);
            }
            return table;
        }

        #endregion
    }
}
