/*
 * Holds one group price for a product as a plain serializable record, identified by product id,
 * model table, group id and property combination. Nothing is checked or derived. An unassigned
 * PropertyValue is null, not an empty string, which matters wherever an empty value marks a price
 * for the whole product.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 商品对一个会员组或代理商组的价格（PE_ProductPrice），可按子商品的属性组合分别设定
    /// </summary>
    [Serializable]
    public class ProductPriceInfo
    {
        /// <summary>
        /// 初始化 ProductPriceInfo 类的新实例。
        /// </summary>
        public ProductPriceInfo()
        {
        }

        #region 属性

        private int m_ProductId;
        /// <summary>
        /// 商品ID
        /// </summary>
        public int ProductId
        {
            get { return m_ProductId; }
            set { m_ProductId = value; }
        }

        private string m_TableName;
        /// <summary>
        /// 商品所在的模型表
        /// </summary>
        public string TableName
        {
            get { return m_TableName; }
            set { m_TableName = value; }
        }

        private int m_GroupId;
        /// <summary>
        /// 会员组或代理商组的ID
        /// </summary>
        public int GroupId
        {
            get { return m_GroupId; }
            set { m_GroupId = value; }
        }

        private string m_PropertyValue;
        /// <summary>
        /// 子商品的属性组合（整个商品为空）
        /// </summary>
        public string PropertyValue
        {
            get { return m_PropertyValue; }
            set { m_PropertyValue = value; }
        }

        /// <summary>
        /// Decimal with no range check, so zero and negative prices are stored as given.
        /// </summary>
        private decimal m_Price;
        /// <summary>
        /// 价格
        /// </summary>
        public decimal Price
        {
            get { return m_Price; }
            set { m_Price = value; }
        }

        #endregion
    }
}
