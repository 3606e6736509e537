/*
 * Serializable data holder for one line of a member's fund ledger. It holds a signed amount with
 * its payment kind and currency, and its source (bank, online platform, order, payment record). It
 * also records who logged the line and when. The isNull constructor marks a missing record, which
 * callers test through IsNull before reading other fields. Otherwise the properties just store
 * values.
 */
using System;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.Accessories
{
    /// <summary>
    /// 资金明细（PE_BankrollItem）
    /// </summary>
    [Serializable]
    public class BankrollItemInfo
    {
        /// <summary>
        /// 初始化 BankrollItemInfo 类的新实例。
        /// </summary>
        public BankrollItemInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public BankrollItemInfo(bool isNull)
        {
            // This is the only way to set the flag: IsNull has no setter, so a default-constructed
            // instance always reports false.
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// Read-only after construction; new BankrollItemInfo(true) yields an object whose other
        /// fields keep their defaults (0, null, DateTime.MinValue), which must not be read as real
        /// data.
        /// </summary>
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

        private string m_UserName;
        /// <summary>
        /// 会员名
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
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

        private string m_ClientName;
        /// <summary>
        /// 收款人（客户名称）
        /// </summary>
        public string ClientName
        {
            get { return m_ClientName; }
            set { m_ClientName = value; }
        }

        /// <summary>
        /// Nullable, unlike LogTime, so a ledger line can exist without a known transaction time
        /// while LogTime still records when the entry was made.
        /// </summary>
        private DateTime? m_DateAndTime;
        /// <summary>
        /// 交易时间
        /// </summary>
        public DateTime? DateAndTime
        {
            get { return m_DateAndTime; }
            set { m_DateAndTime = value; }
        }

        /// <summary>
        /// The sign carries the direction: a 100.00 deposit is stored as 100.00 and a 100.00
        /// payment as -100.00, so summing Money over a member's items gives the net change.
        /// </summary>
        private decimal m_Money;
        /// <summary>
        /// 金额：收入为正，支出为负
        /// </summary>
        public decimal Money
        {
            get { return m_Money; }
            set { m_Money = value; }
        }

        /// <summary>
        /// A plain int code rather than an enum, so nothing here limits it to the codes 0 to 4.
        /// </summary>
        private int m_MoneyType;
        /// <summary>
        /// 款项类别：0 退款，1 现金，2 银行汇款，3 在线支付，4 虚拟货币（余额）
        /// </summary>
        public int MoneyType
        {
            get { return m_MoneyType; }
            set { m_MoneyType = value; }
        }

        private int m_CurrencyType;
        /// <summary>
        /// 币种：1 人民币，2 美元，3 其他
        /// </summary>
        public int CurrencyType
        {
            get { return m_CurrencyType; }
            set { m_CurrencyType = value; }
        }

        private string m_Bank;
        /// <summary>
        /// 汇入的银行
        /// </summary>
        public string Bank
        {
            get { return m_Bank; }
            set { m_Bank = value; }
        }

        /// <summary>
        /// EBankId, OrderId and PaymentId all default to 0 when not assigned.
        /// </summary>
        private int m_EBankId;
        /// <summary>
        /// 在线支付平台ID
        /// </summary>
        public int EBankId
        {
            get { return m_EBankId; }
            set { m_EBankId = value; }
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

        private int m_PaymentId;
        /// <summary>
        /// 在线支付记录ID
        /// </summary>
        public int PaymentId
        {
            get { return m_PaymentId; }
            set { m_PaymentId = value; }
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

        private DateTime m_LogTime;
        /// <summary>
        /// 记录时间
        /// </summary>
        public DateTime LogTime
        {
            get { return m_LogTime; }
            set { m_LogTime = value; }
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

        /// <summary>
        /// Client address of the person who typed the entry (Inputer), not of the member named in
        /// UserName.
        /// </summary>
        private string m_IP;
        /// <summary>
        /// 录入者的IP
        /// </summary>
        public string IP
        {
            get { return m_IP; }
            set { m_IP = value; }
        }

        /// <summary>
        /// Typed as the BankrollItemStatus enum, unlike MoneyType and CurrencyType, which are raw
        /// ints.
        /// </summary>
        private BankrollItemStatus m_Status;
        /// <summary>
        /// 确认状态
        /// </summary>
        public BankrollItemStatus Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        private string m_Memo;
        /// <summary>
        /// 附注
        /// </summary>
        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        #endregion
    }
}
