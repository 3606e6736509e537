using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 商品（PE_CommonProduct）、子商品（PE_ProductData）与会员组价格（PE_ProductPrice）数据访问接口
    /// </summary>
    public interface IProduct
    {
        /// <summary>
        /// 添加商品（ProductId 与 TableName 已给出）
        /// </summary>
        bool Add(ProductInfo productInfo);

        /// <summary>
        /// 修改商品（库存、订购数与销售数不变）
        /// </summary>
        bool Update(ProductInfo productInfo);

        /// <summary>
        /// 按ID（与模型表，为空时不限）取得商品，没有时 IsNull 为 true
        /// </summary>
        ProductInfo GetProductById(int productId, string tableName);

        /// <summary>
        /// 商品的子商品
        /// </summary>
        IList<ProductDataInfo> GetProductDataList(int productId, string tableName);

        /// <summary>
        /// 以 dataList 替换商品的子商品（已有属性组合的库存与订购数不变）
        /// </summary>
        bool SaveProductData(int productId, string tableName, IList<ProductDataInfo> dataList);

        /// <summary>
        /// 商品的会员组价格，propertyValue 为 null 时为全部
        /// </summary>
        IList<ProductPriceInfo> GetProductPriceList(int productId, string tableName, string propertyValue);

        /// <summary>
        /// 以 priceList 替换商品的会员组价格
        /// </summary>
        bool SaveProductPrice(int productId, string tableName, IList<ProductPriceInfo> priceList);

        /// <summary>
        /// 把商品（ID以逗号分隔）的一个是否列（EnableSale、IsHot、IsBest、IsNew）设为 value
        /// </summary>
        bool SetFlag(string productIds, string column, bool value);

        /// <summary>
        /// 是否已有此编号的商品
        /// </summary>
        bool IsExistSameProductNum(string productNum);

        /// <summary>
        /// 商品与其属性组合为 property 的子商品的库存增加 num（可为负）
        /// </summary>
        bool AddStocks(int productId, int num, string property);

        /// <summary>
        /// 属性组合为 property 的子商品的库存
        /// </summary>
        int GetStockByProperty(int productId, string property);

        /// <summary>
        /// 有 presentId 这一促销赠品的商品是否存在
        /// </summary>
        bool ExistsPresent(int presentId);

        /// <summary>
        /// 订单中此商品的名称改为 productName
        /// </summary>
        bool UpdateOrderItem(int productId, string productName);

        /// <summary>
        /// 商品的链接内容所在的栏目ID，以逗号分隔
        /// </summary>
        string GetInfoIdListByItemId(int generalId);

        /// <summary>
        /// 后台商品列表，filter 为 PE_CommonModel（别名 C）与 PE_CommonProduct（别名 P）上的条件，记下总数
        /// </summary>
        IList<ProductDetailInfo> GetProductsList(int startRowIndexId, int maxNumberRows, string filter, DradeZo.Framework.Database.Parameters parameters);

        /// <summary>
        /// 前台搜索：销售中的商品，baseTable 为商品公共列的条件，fieldTable 为模型表 tableName 的字段条件，记下总数
        /// </summary>
        IList<ProductInfo> GetListBySearch(int startRowIndexId, int maxNumberRows, string tableName, DataTable baseTable, DataTable fieldTable);

        /// <summary>
        /// 上一次列表查询的记录总数
        /// </summary>
        int GetTotalOfProducts();

        /// <summary>
        /// 需补货的商品：searchType 0 为库存少于已订购数的子商品，1 为库存达到报警下限的子商品
        /// </summary>
        IList<FillProductInfo> GetFillProductList(int startRowIndexId, int maxNumberRows, int searchType);

        /// <summary>
        /// 商品（及其属性组合 property）的已订购数量加上 num
        /// </summary>
        bool AddOrderNum(int productId, string tableName, string property, int num);

        /// <summary>
        /// 商品（及其属性组合 property）的购买次数加上 num
        /// </summary>
        bool AddBuyTimes(int productId, string tableName, string property, int num);
    }
}
