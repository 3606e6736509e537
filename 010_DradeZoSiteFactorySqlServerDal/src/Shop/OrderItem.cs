using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Shop;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    /// <summary>
    /// 订单中的商品（PE_OrderItem）的数据访问
    /// </summary>
    public class OrderItem : IOrderItem
    {
        #region IOrderItem 成员

        /// <summary>
        /// 模型表 tableName 中的商品 productId 是否已在订单中
        /// </summary>
        public bool ExistsProduct(string tableName, int productId)
        {
            Parameters parameters = new Parameters("@ProductID", DbType.Int32, productId);
            parameters.AddInParameter("@TableName", DbType.String, tableName);
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_OrderItem WHERE ProductID = @ProductID AND TableName = @TableName", parameters);
        }

        /// <summary>
        /// 促销商品（没有模型表）presentId 是否已在订单中
        /// </summary>
        public bool ExistsPresent(int presentId)
        {
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_OrderItem WHERE ProductID = @ProductID AND ISNULL(TableName, '') = ''", new Parameters("@ProductID", DbType.Int32, presentId));
        }

        #endregion
    }
}
