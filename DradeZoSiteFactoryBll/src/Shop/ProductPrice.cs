/*
 * Lists the per-group prices of one property combination of a product by handing the request to
 * the product data-access object.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 商品对会员组与代理商组的价格
    /// </summary>
    public sealed class ProductPrice
    {
        private ProductPrice() { }

        private static readonly IProduct dal = DataAccess.CreateProduct();

        /// <summary>
        /// 商品的属性组合为 propertyValue 的子商品对各组的价格
        /// </summary>
        public static IList<ProductPriceInfo> GetProductPrice(int productId, string tableName, string propertyValue)
        {
            // Null becomes empty, matching how ProductData keys unnamed combinations.
            return dal.GetProductPriceList(productId, tableName, propertyValue ?? string.Empty);
        }
    }
}
