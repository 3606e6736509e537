/*
 * Carries the stock counts, validity flag and price of one property combination of a product,
 * identified by product id, model table name and the combination string. Values are only stored
 * and returned. Nothing here compares Stocks with AlarmNum or OrderNum. The price object is
 * created with the instance, so reading PriceInfo on a new object yields an object rather than
 * null.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 子商品（PE_ProductData）：商品的一种属性组合的库存与价格；没有属性的商品有一条属性为空的记录
    /// </summary>
    [Serializable]
    public class ProductDataInfo
    {
        /// <summary>
        /// 初始化 ProductDataInfo 类的新实例。
        /// </summary>
        public ProductDataInfo()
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

        /// <summary>
        /// Kept as an opaque string. Nothing in this class splits it on | or checks it against the
        /// product's property definitions.
        /// </summary>
        private string m_PropertyValue;
        /// <summary>
        /// 属性组合，如 "红色|XL"
        /// </summary>
        public string PropertyValue
        {
            get { return m_PropertyValue; }
            set { m_PropertyValue = value; }
        }

        /// <summary>
        /// Stocks, AlarmNum and OrderNum are plain ints with no range check here. Any limit on
        /// them, including against negative values or overflow, has to be kept by the code that
        /// sets them.
        /// </summary>
        private int m_Stocks;
        /// <summary>
        /// 库存数量
        /// </summary>
        public int Stocks
        {
            get { return m_Stocks; }
            set { m_Stocks = value; }
        }

        private int m_AlarmNum;
        /// <summary>
        /// 库存报警下限
        /// </summary>
        public int AlarmNum
        {
            get { return m_AlarmNum; }
            set { m_AlarmNum = value; }
        }

        private int m_OrderNum;
        /// <summary>
        /// 已订购数量
        /// </summary>
        public int OrderNum
        {
            get { return m_OrderNum; }
            set { m_OrderNum = value; }
        }

        private bool m_IsValid;
        /// <summary>
        /// 是否有效
        /// </summary>
        public bool IsValid
        {
            get { return m_IsValid; }
            set { m_IsValid = value; }
        }

        /// <summary>
        /// Assigning null through the setter replaces this default, after which PriceInfo returns
        /// null. Binary serialization of the instance also serializes this referenced object, so
        /// its type must be serializable for that to succeed.
        /// </summary>
        private PriceInfo m_PriceInfo = new PriceInfo();
        /// <summary>
        /// 价格
        /// </summary>
        public PriceInfo PriceInfo
        {
            get { return m_PriceInfo; }
            set { m_PriceInfo = value; }
        }

        #endregion
    }
}
