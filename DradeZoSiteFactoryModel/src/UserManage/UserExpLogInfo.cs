/*
 * Holds one member points ledger entry as a mutable object. There are four constructors: an empty
 * instance; a null-record marker through IsNull; a plain income or payout taking amount,
 * direction, member, remark and consume flag; and an order-linked variant that chains to the plain
 * one and then adds the order id. No constructor sets LogId, LogTime, IP, Inputer or Memo, so
 * those keep their defaults until assigned. IncomePayout is an int, not an enum, and nothing here
 * rejects values other than 1 or 2.
 */
using System;

namespace DradeZo.SiteFactory.Model.UserManage
{
    /// <summary>
    /// 会员积分记录（PE_UserExpLog）
    /// </summary>
    public class UserExpLogInfo
    {
        /// <summary>
        /// 初始化 UserExpLogInfo 类的新实例。
        /// </summary>
        public UserExpLogInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public UserExpLogInfo(bool isNull)
        {
            // Only IsNull is set; every entry field keeps its default, for example ExpNum 0,
            // IncomePayout 0 and LogTime DateTime.MinValue.
            m_IsNull = isNull;
        }

        /// <summary>
        /// 一条积分收支：积分数、收支（1 收入，2 支出）、会员名、摘要，是否为消费
        /// </summary>
        public UserExpLogInfo(int expNum, int incomePayout, string userName, string remark, bool isConsume)
        {
            // Values are stored unchecked, so a negative expNum or an incomePayout of 0 is kept as
            // given. The direction of the entry comes only from incomePayout, not from the sign of
            // expNum.
            m_ExpNum = expNum;
            m_IncomePayout = incomePayout;
            m_UserName = userName;
            m_Remark = remark;
            m_IsConsume = isConsume;
        }

        /// <summary>
        /// 订单 orderId 引起的一条积分收支
        /// </summary>
        public UserExpLogInfo(int orderId, int expNum, int incomePayout, string userName, string remark, bool isConsume)
            : this(expNum, incomePayout, userName, remark, isConsume)
        {
            // Runs after the chained constructor has already set the other five fields, so the
            // order id is the only extra value; entries built without it keep OrderId at 0.
            m_OrderId = orderId;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此积分记录）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_LogId;
        /// <summary>
        /// 记录ID
        /// </summary>
        public int LogId
        {
            get { return m_LogId; }
            set { m_LogId = value; }
        }

        private string m_UserName;
        /// <summary>
        /// 会员名
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        private int m_ExpNum;
        /// <summary>
        /// 积分数
        /// </summary>
        public int ExpNum
        {
            get { return m_ExpNum; }
            set { m_ExpNum = value; }
        }

        private int m_IncomePayout;
        /// <summary>
        /// 收支：1 为收入，2 为支出
        /// </summary>
        public int IncomePayout
        {
            get { return m_IncomePayout; }
            set { m_IncomePayout = value; }
        }

        /// <summary>
        /// Not nullable, so an entry whose time was never assigned reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        private DateTime m_LogTime;
        /// <summary>
        /// 记录时间
        /// </summary>
        public DateTime LogTime
        {
            get { return m_LogTime; }
            set { m_LogTime = value; }
        }

        private string m_Remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
        }

        private string m_IP;
        /// <summary>
        /// 操作时的 IP 地址
        /// </summary>
        public string IP
        {
            get { return m_IP; }
            set { m_IP = value; }
        }

        /// <summary>
        /// Zero whenever the entry came from a constructor that takes no order id or was never
        /// assigned one.
        /// </summary>
        private int m_OrderId;
        /// <summary>
        /// 相关订单ID（购物时）
        /// </summary>
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }

        private string m_Inputer;
        /// <summary>
        /// 录入者
        /// </summary>
        public string Inputer
        {
            get { return m_Inputer; }
            set { m_Inputer = value; }
        }

        private string m_Memo;
        /// <summary>
        /// 内部记录
        /// </summary>
        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        private bool m_IsConsume;
        /// <summary>
        /// 是否为消费（购物）所得或所用
        /// </summary>
        public bool IsConsume
        {
            get { return m_IsConsume; }
            set { m_IsConsume = value; }
        }

        #endregion
    }
}
