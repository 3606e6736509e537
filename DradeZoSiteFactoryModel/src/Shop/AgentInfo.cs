/*
 * Holds one money movement between an agent and an order: the agent's member name, a client ID, an
 * order ID and an amount. It is serializable and performs no checks. IsNull comes only from the
 * bool constructor.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 代理商为订单付的款（或返还给代理商的款）
    /// </summary>
    [Serializable]
    public class AgentInfo
    {
        /// <summary>
        /// 初始化 AgentInfo 类的新实例。
        /// </summary>
        public AgentInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public AgentInfo(bool isNull)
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
        /// Because this is initialized to string.Empty, AgentName reads as non-null on a fresh
        /// instance until a caller assigns null.
        /// </summary>
        private string m_AgentName = string.Empty;
        /// <summary>
        /// 代理商的会员名
        /// </summary>
        public string AgentName
        {
            get { return m_AgentName; }
            set { m_AgentName = value; }
        }

        private int m_ClientId;
        /// <summary>
        /// 客户ID
        /// </summary>
        public int ClientId
        {
            get { return m_ClientId; }
            set { m_ClientId = value; }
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

        /// <summary>
        /// The amount uses decimal, so money values are held exactly. No sign or range check is
        /// made on it.
        /// </summary>
        private decimal m_Money;
        /// <summary>
        /// 金额
        /// </summary>
        public decimal Money
        {
            get { return m_Money; }
            set { m_Money = value; }
        }

        #endregion
    }
}
