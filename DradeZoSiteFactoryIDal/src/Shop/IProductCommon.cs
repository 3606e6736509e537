using System.Collections.Generic;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 商品公共查询数据访问接口
    /// </summary>
    public interface IProductCommon
    {
        /// <summary>
        /// 商品ID（以逗号分隔）对应的商品名称，按ID排序
        /// </summary>
        IDictionary<int, string> GetProductList(string productIds);

        /// <summary>
        /// 栏目（ID以逗号分隔）中回收站外的商品的内容ID，以逗号分隔；modelIds 不为空时只取这些模型的
        /// </summary>
        string GetGeneralIdList(string nodeIds, string modelIds);
    }
}
