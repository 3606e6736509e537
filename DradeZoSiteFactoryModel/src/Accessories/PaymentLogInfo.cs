/*
 * Holds one online payment record as plain get/set properties over private fields, with no
 * validation or logic of its own. A record ties a member, an order and a payment platform
 * together, and carries the amount paid, the amount actually received, two timestamps and a status
 * code. Callers fill and read the properties in any order.
 */
using System;

namespace DradeZo.SiteFactory.Model.Accessories
{
    /// <summary>
    /// 在线支付记录（PE_PaymentLog）
    /// </summary>
    public class PaymentLogInfo
    {
        /// <summary>
        /// 初始化 PaymentLogInfo 类的新实例。
        /// </summary>
        public PaymentLogInfo()
        {
        }

        #region 属性

        private int m_PaymentId;
        /// <summary>
        /// 支付记录ID
        /// </summary>
        public int PaymentId
        {
            get { return m_PaymentId; }
            set { m_PaymentId = value; }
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
        /// A string kept apart from the integer PaymentId; nothing in this class links the two
        /// values.
        /// </summary>
        private string m_PaymentNum;
        /// <summary>
        /// 支付序号
        /// </summary>
        public string PaymentNum
        {
            get { return m_PaymentNum; }
            set { m_PaymentNum = value; }
        }

        private int m_PlatformId;
        /// <summary>
        /// 在线支付平台ID
        /// </summary>
        public int PlatformId
        {
            get { return m_PlatformId; }
            set { m_PlatformId = value; }
        }

        /// <summary>
        /// The paid amount and the received amount (MoneyTrue) are stored independently, and
        /// neither is derived from the other. For example, 100.00 paid and 99.40 received leaves
        /// the 0.60 difference for the caller to work out.
        /// </summary>
        private decimal m_MoneyPay;
        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal MoneyPay
        {
            get { return m_MoneyPay; }
            set { m_MoneyPay = value; }
        }

        private decimal m_MoneyTrue;
        /// <summary>
        /// 实际到账金额
        /// </summary>
        public decimal MoneyTrue
        {
            get { return m_MoneyTrue; }
            set { m_MoneyTrue = value; }
        }

        /// <summary>
        /// This is non-nullable, so if it is never assigned it reads as DateTime.MinValue.
        /// SuccessTime below can hold null instead.
        /// </summary>
        private DateTime m_PayTime;
        /// <summary>
        /// 支付时间
        /// </summary>
        public DateTime PayTime
        {
            get { return m_PayTime; }
            set { m_PayTime = value; }
        }

        /// <summary>
        /// Nullable, so a record can carry no success time at all.
        /// </summary>
        private DateTime? m_SuccessTime;
        /// <summary>
        /// 支付成功时间
        /// </summary>
        public DateTime? SuccessTime
        {
            get { return m_SuccessTime; }
            set { m_SuccessTime = value; }
        }

        /// <summary>
        /// A new instance starts at 0, which is none of the three codes listed, until a caller
        /// assigns a status.
        /// </summary>
        private int m_Status;
        /// <summary>
        /// 状态：1 未提交，2 已提交，3 成功
        /// </summary>
        public int Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        /// <summary>
        /// Holds the platform's own transaction number exactly as given, separate from PaymentNum.
        /// </summary>
        private string m_PlatformInfo;
        /// <summary>
        /// 支付平台的交易号
        /// </summary>
        public string PlatformInfo
        {
            get { return m_PlatformInfo; }
            set { m_PlatformInfo = value; }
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

        #endregion
    }
}
