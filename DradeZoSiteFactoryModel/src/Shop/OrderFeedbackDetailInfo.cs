/*
 * Wraps one order message together with the order number and client name that belong to it, so
 * both can be read from a single serializable object. The bool constructor marks a missing record.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 订单留言及其订单的编号与客户名称
    /// </summary>
    [Serializable]
    public class OrderFeedbackDetailInfo
    {
        /// <summary>
        /// 初始化 OrderFeedbackDetailInfo 类的新实例。
        /// </summary>
        public OrderFeedbackDetailInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public OrderFeedbackDetailInfo(bool isNull)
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

        /// <summary>
        /// Starts as a fresh OrderFeedbackInfo, so the property is non-null by default. That inner
        /// object has its own IsNull, which stays false even when this wrapper is built with true.
        /// The setter stores the reference it receives, so caller and wrapper then share one
        /// instance, and null is accepted.
        /// </summary>
        private OrderFeedbackInfo m_OrderFeedbackInfo = new OrderFeedbackInfo();
        /// <summary>
        /// 留言
        /// </summary>
        public OrderFeedbackInfo OrderFeedbackInfo
        {
            get { return m_OrderFeedbackInfo; }
            set { m_OrderFeedbackInfo = value; }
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

        private string m_ClientName = string.Empty;
        /// <summary>
        /// 客户名称
        /// </summary>
        public string ClientName
        {
            get { return m_ClientName; }
            set { m_ClientName = value; }
        }

        #endregion
    }
}
