/*
 * Holds one sale detail row: a product within an order, with the order's number, buyer and time.
 * It is a serializable data carrier that only stores values. Callers either build it empty and
 * fill the setters, or build it with true to mark a lookup that found nothing, then test IsNull
 * before reading anything else. The string fields start as empty strings, so a new instance
 * reports "" rather than null until a setter stores null.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 销售明细：订单中的一种商品及其订单
    /// </summary>
    [Serializable]
    public class SaleListInfo
    {
        /// <summary>
        /// 初始化 SaleListInfo 类的新实例。
        /// </summary>
        public SaleListInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public SaleListInfo(bool isNull)
        {
            // The flag is stored as given, so passing false here yields the same state as the
            // parameterless constructor.
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// Defaults to false. Only the bool constructor assigns it, and IsNull has no setter, so
        /// the flag is fixed once the object exists.
        /// </summary>
        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此记录）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private string m_OrderNum = string.Empty;
        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNum
        {
            get { return m_OrderNum; }
            set { m_OrderNum = value; }
        }

        private string m_UserName = string.Empty;
        /// <summary>
        /// 会员名
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        private string m_ClientName = string.Empty;
        /// <summary>
        /// 客户名称
        /// </summary>
        public string ClientName
        {
            get { return m_ClientName; }
            set { m_ClientName = value; }
        }

        /// <summary>
        /// When left unset this is DateTime.MinValue. Nothing here tells that apart from a real
        /// time of 0001-01-01.
        /// </summary>
        private DateTime m_InputTime;
        /// <summary>
        /// 下单时间
        /// </summary>
        public DateTime InputTime
        {
            get { return m_InputTime; }
            set { m_InputTime = value; }
        }

        private string m_ProductName = string.Empty;
        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName
        {
            get { return m_ProductName; }
            set { m_ProductName = value; }
        }

        private string m_Unit = string.Empty;
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get { return m_Unit; }
            set { m_Unit = value; }
        }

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

        /// <summary>
        /// Kept separate from Price; both default to 0m and are stored exactly as set.
        /// </summary>
        private decimal m_TruePrice;
        /// <summary>
        /// 实际单价
        /// </summary>
        public decimal TruePrice
        {
            get { return m_TruePrice; }
            set { m_TruePrice = value; }
        }

        /// <summary>
        /// Stored as set; nothing in this class derives it from Amount, Price or TruePrice. Any
        /// agreement between these values depends on whoever fills the object.
        /// </summary>
        private decimal m_SubTotal;
        /// <summary>
        /// 小计
        /// </summary>
        public decimal SubTotal
        {
            get { return m_SubTotal; }
            set { m_SubTotal = value; }
        }

        private int m_PresentExp;
        /// <summary>
        /// 赠送的积分
        /// </summary>
        public int PresentExp
        {
            get { return m_PresentExp; }
            set { m_PresentExp = value; }
        }

        #endregion
    }
}
