/*
 * Describes one product line on a stock document and links back to StockInfo through StockId. The
 * product is named by its ID and model table. Its name, number, unit and property are stored on
 * the line itself next to those IDs. Amount and Price hold the line's quantities. As with the
 * other records, an instance built with true stands for a missing row, so check IsNull first.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 出入库单的商品（PE_StockItem）
    /// </summary>
    [Serializable]
    public class StockItemInfo
    {
        /// <summary>
        /// 初始化 StockItemInfo 类的新实例。
        /// </summary>
        public StockItemInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public StockItemInfo(bool isNull)
        {
            // This is the only place the flag is written, since IsNull has no setter.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此记录）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_ItemId;
        /// <summary>
        /// 明细ID
        /// </summary>
        public int ItemId
        {
            get { return m_ItemId; }
            set { m_ItemId = value; }
        }

        /// <summary>
        /// Holds the same ID as StockInfo.StockId of the document this line belongs to. Nothing
        /// here checks that the document exists.
        /// </summary>
        private int m_StockId;
        /// <summary>
        /// 单据ID
        /// </summary>
        public int StockId
        {
            get { return m_StockId; }
            set { m_StockId = value; }
        }

        private int m_ProductId;
        /// <summary>
        /// 商品ID（促销商品为其ID）
        /// </summary>
        public int ProductId
        {
            get { return m_ProductId; }
            set { m_ProductId = value; }
        }

        /// <summary>
        /// The strings here have no initializer, so an unset TableName is null, not empty. Code
        /// that tests for the promotional case has to allow for both.
        /// </summary>
        private string m_TableName;
        /// <summary>
        /// 商品所在的模型表（促销商品为空）
        /// </summary>
        public string TableName
        {
            get { return m_TableName; }
            set { m_TableName = value; }
        }

        private string m_ProductName;
        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName
        {
            get { return m_ProductName; }
            set { m_ProductName = value; }
        }

        private string m_ProductNum;
        /// <summary>
        /// 商品编号
        /// </summary>
        public string ProductNum
        {
            get { return m_ProductNum; }
            set { m_ProductNum = value; }
        }

        private string m_Unit;
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get { return m_Unit; }
            set { m_Unit = value; }
        }

        private string m_Property;
        /// <summary>
        /// 商品属性
        /// </summary>
        public string Property
        {
            get { return m_Property; }
            set { m_Property = value; }
        }

        /// <summary>
        /// Amount and Price are kept apart and no total is stored. A line value such as 4 × 2.50 =
        /// 10.00 is left to the caller to compute.
        /// </summary>
        private int m_Amount;
        /// <summary>
        /// 数量
        /// </summary>
        public int Amount
        {
            get { return m_Amount; }
            set { m_Amount = value; }
        }

        private decimal m_Price;
        /// <summary>
        /// 单价
        /// </summary>
        public decimal Price
        {
            get { return m_Price; }
            set { m_Price = value; }
        }

        #endregion
    }
}
