/*
 * Records one action taken on an order: what was done, when, by whom, from which IP address, and
 * an optional remark. It points at the order through OrderNum, a string, rather than a numeric id.
 * Changed field values are kept in OrderHistoryItemInfo objects that carry this entry's
 * OrderHistoryId. Strings start empty, ActionTime starts at DateTime.MinValue, and the bool
 * constructor marks a missing record.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 订单操作历史（PE_OrderHistory）
    /// </summary>
    [Serializable]
    public class OrderHistoryInfo
    {
        /// <summary>
        /// 初始化 OrderHistoryInfo 类的新实例。
        /// </summary>
        public OrderHistoryInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public OrderHistoryInfo(bool isNull)
        {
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

        private int m_OrderHistoryId;
        /// <summary>
        /// 历史记录ID
        /// </summary>
        public int OrderHistoryId
        {
            get { return m_OrderHistoryId; }
            set { m_OrderHistoryId = value; }
        }

        /// <summary>
        /// The order is matched by its display number, not by OrderId, so a lookup from an
        /// OrderInfo must use OrderInfo.OrderNum.
        /// </summary>
        private string m_OrderNum = string.Empty;
        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNum
        {
            get { return m_OrderNum; }
            set { m_OrderNum = value; }
        }

        private string m_ActionName = string.Empty;
        /// <summary>
        /// 操作
        /// </summary>
        public string ActionName
        {
            get { return m_ActionName; }
            set { m_ActionName = value; }
        }

        /// <summary>
        /// DateTime.MinValue on a fresh instance; the time is not filled in on construction.
        /// </summary>
        private DateTime m_ActionTime;
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime ActionTime
        {
            get { return m_ActionTime; }
            set { m_ActionTime = value; }
        }

        /// <summary>
        /// Kept as text, so both IPv4 and IPv6 forms fit. No format check is done.
        /// </summary>
        private string m_UserIP = string.Empty;
        /// <summary>
        /// 操作者IP
        /// </summary>
        public string UserIP
        {
            get { return m_UserIP; }
            set { m_UserIP = value; }
        }

        private string m_UserName = string.Empty;
        /// <summary>
        /// 操作者
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        private string m_Remark = string.Empty;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
        }

        #endregion
    }
}
