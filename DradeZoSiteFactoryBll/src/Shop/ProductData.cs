/*
 * Reads the property combinations of a product and their stock. It first looks up the product to
 * learn its table name, then lists its data rows from that table. A null property value is treated
 * as the empty string throughout, so a product with one unnamed combination still gets a key and
 * can still be matched.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 子商品：商品的各属性组合
    /// </summary>
    public sealed class ProductData
    {
        private ProductData() { }

        private static readonly IProduct dal = DataAccess.CreateProduct();

        /// <summary>
        /// 商品各属性组合的库存，以属性组合为键
        /// </summary>
        public static IDictionary<string, int> GetStocksDictionary(int productId)
        {
            IDictionary<string, int> stocks = new Dictionary<string, int>();
            ProductInfo productInfo = dal.GetProductById(productId, null);
            if (!productInfo.IsNull)
            {
                foreach (ProductDataInfo dataInfo in dal.GetProductDataList(productId, productInfo.TableName))
                {
                    // Null becomes the empty key; if two rows share a property value, the later
                    // row's stock replaces the earlier one.
                    stocks[dataInfo.PropertyValue ?? string.Empty] = dataInfo.Stocks;
                }
            }
            return stocks;
        }

        /// <summary>
        /// 商品（按ID，不论模型）的一种属性组合，没有时为 null
        /// </summary>
        public static ProductDataInfo GetProductDataByPropertyValue(int productId, string propertyValue)
        {
            ProductInfo productInfo = dal.GetProductById(productId, null);
            // An unknown product returns null at once, without listing any rows.
            return productInfo.IsNull ? null : GetProductDataByPropertyValue(productId, productInfo.TableName, propertyValue);
        }

        /// <summary>
        /// 商品的各属性组合
        /// </summary>
        public static IList<string> GetProperties(int productId)
        {
            return new List<string>(GetStocksDictionary(productId).Keys);
        }

        /// <summary>
        /// 商品的一种属性组合，没有时为 null
        /// </summary>
        public static ProductDataInfo GetProductDataByPropertyValue(int productId, string tableName, string propertyValue)
        {
            foreach (ProductDataInfo dataInfo in dal.GetProductDataList(productId, tableName))
            {
                // Both sides map null to empty, so a null argument finds the row whose property
                // value is null or empty; the first match wins.
                if ((dataInfo.PropertyValue ?? string.Empty) == (propertyValue ?? string.Empty))
                {
                    return dataInfo;
                }
            }
            return null;
        }
    }
}
