/*
 * Holds one customer message on an order and the reply to it, linked to the order by OrderId. It
 * is a serializable property bag: strings default to string.Empty and times to DateTime.MinValue.
 * The bool constructor marks a record that was not found, and IsNull should be checked before the
 * other fields are used.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 订单的客户留言与回复（PE_OrderFeedback）
    /// </summary>
    [Serializable]
    public class OrderFeedbackInfo
    {
        /// <summary>
        /// 初始化 OrderFeedbackInfo 类的新实例。
        /// </summary>
        public OrderFeedbackInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public OrderFeedbackInfo(bool isNull)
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
        /// Id identifies the message itself, while OrderId names the order it belongs to. Nothing
        /// here prevents several messages from carrying the same OrderId.
        /// </summary>
        private int m_Id;
        /// <summary>
        /// 留言ID
        /// </summary>
        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        private int m_OrderId;
        /// <summary>
        /// 订单ID
        /// </summary>
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }

        private string m_UserName = string.Empty;
        /// <summary>
        /// 留言会员
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        private string m_Content = string.Empty;
        /// <summary>
        /// 留言内容
        /// </summary>
        public string Content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        /// <summary>
        /// WriteTime is DateTime.MinValue until assigned; it is not stamped on construction.
        /// </summary>
        private DateTime m_WriteTime;
        /// <summary>
        /// 留言时间
        /// </summary>
        public DateTime WriteTime
        {
            get { return m_WriteTime; }
            set { m_WriteTime = value; }
        }

        /// <summary>
        /// On a new instance ReplyName and ReplyContent are empty and ReplyTime is
        /// DateTime.MinValue. These three describe the reply and are set apart from the message
        /// fields above.
        /// </summary>
        private string m_ReplyName = string.Empty;
        /// <summary>
        /// 回复人
        /// </summary>
        public string ReplyName
        {
            get { return m_ReplyName; }
            set { m_ReplyName = value; }
        }

        private string m_ReplyContent = string.Empty;
        /// <summary>
        /// 回复内容
        /// </summary>
        public string ReplyContent
        {
            get { return m_ReplyContent; }
            set { m_ReplyContent = value; }
        }

        private DateTime m_ReplyTime;
        /// <summary>
        /// 回复时间
        /// </summary>
        public DateTime ReplyTime
        {
            get { return m_ReplyTime; }
            set { m_ReplyTime = value; }
        }

        #endregion
    }
}
