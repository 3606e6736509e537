/*
 * Records how many units of one product, with its property text, moved in one delivery or return
 * record of an order. It is a serializable record of unchecked fields. IsNull is set only through
 * the bool constructor.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 发货（退货）记录中的商品数量（PE_DeliverItemDetails）：发货为正，退货为负
    /// </summary>
    [Serializable]
    public class DeliverItemDetailsInfo
    {
        /// <summary>
        /// 初始化 DeliverItemDetailsInfo 类的新实例。
        /// </summary>
        public DeliverItemDetailsInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public DeliverItemDetailsInfo(bool isNull)
        {
            // This is the only writer of m_IsNull.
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

        private int m_DeliverItemDetailsID;
        /// <summary>
        /// 明细ID
        /// </summary>
        public int DeliverItemDetailsID
        {
            get { return m_DeliverItemDetailsID; }
            set { m_DeliverItemDetailsID = value; }
        }

        /// <summary>
        /// DeliverID refers to DeliverItemInfo.DeliverId by value; no parent object is held.
        /// </summary>
        private int m_DeliverID;
        /// <summary>
        /// 发货记录ID
        /// </summary>
        public int DeliverID
        {
            get { return m_DeliverID; }
            set { m_DeliverID = value; }
        }

        private int m_OrderID;
        /// <summary>
        /// 订单ID
        /// </summary>
        public int OrderID
        {
            get { return m_OrderID; }
            set { m_OrderID = value; }
        }

        private int m_ProductID;
        /// <summary>
        /// 商品ID
        /// </summary>
        public int ProductID
        {
            get { return m_ProductID; }
            set { m_ProductID = value; }
        }

        /// <summary>
        /// The count is a signed int, so negative values are stored as given. Nothing here checks
        /// the sign against the parent record's DeliverDirection.
        /// </summary>
        private int m_ProductNum;
        /// <summary>
        /// 数量
        /// </summary>
        public int ProductNum
        {
            get { return m_ProductNum; }
            set { m_ProductNum = value; }
        }

        /// <summary>
        /// This defaults to string.Empty, so a product without properties reads as empty rather
        /// than null.
        /// </summary>
        private string m_Property = string.Empty;
        /// <summary>
        /// 商品属性
        /// </summary>
        public string Property
        {
            get { return m_Property; }
            set { m_Property = value; }
        }

        #endregion
    }
}
