/*
 * Product lookups that pass straight through to one shared data-access object. One returns product
 * names keyed by ID for a comma-separated ID list. The other returns the content IDs of products
 * under the given nodes, optionally limited to the given models.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 商品的公共查询：按ID取名称，按栏目与模型取商品
    /// </summary>
    public sealed class ProductCommon
    {
        /// <summary>
        /// Created once when the type is first used and shared by both methods.
        /// </summary>
        private static readonly IProductCommon dal = DataAccess.CreateProductCommon();

        private ProductCommon()
        {
        }

        /// <summary>
        /// 商品ID（以逗号分隔）对应的商品名称
        /// </summary>
        public static IDictionary<int, string> GetProductList(string productIds)
        {
            return dal.GetProductList(productIds);
        }

        /// <summary>
        /// 栏目（ID以逗号分隔）中回收站外的商品的内容ID，以逗号分隔；modelIds 不为空时只取这些模型的
        /// </summary>
        public static string GetGeneralIdList(string nodeIds, string modelIds)
        {
            return dal.GetGeneralIdList(nodeIds, modelIds);
        }
    }
}
