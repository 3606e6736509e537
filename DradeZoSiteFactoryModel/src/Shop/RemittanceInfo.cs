/*
 * Records one payment toward an order, by cash or bank remittance, with the order's customer
 * fields and money totals stored beside it as plain serializable values. Strings start as
 * string.Empty, so fresh and placeholder instances give empty text rather than null. No value is
 * derived: setting Money leaves MoneyReceipt and MoneyTotal unchanged. For example, with
 * MoneyTotal 200, MoneyReceipt 50 and Money 100, any updated receipt of 150 is worked out outside
 * this class. The bool constructor is the only way to mark a missing record.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 订单的一笔付款（现金或银行汇款），及付款时订单的客户与金额
    /// </summary>
    [Serializable]
    public class RemittanceInfo
    {
        /// <summary>
        /// 初始化 RemittanceInfo 类的新实例。
        /// </summary>
        public RemittanceInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public RemittanceInfo(bool isNull)
        {
            // A placeholder built here has the same blank values as a new record, including a
            // RemittanceData of DateTime.MinValue. IsNull is the only marker that tells the two
            // apart.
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

        private int m_OrderId;
        /// <summary>
        /// 订单ID
        /// </summary>
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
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

        private int m_ClientId;
        /// <summary>
        /// 客户ID
        /// </summary>
        public int ClientId
        {
            get { return m_ClientId; }
            set { m_ClientId = value; }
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

        private string m_UserName = string.Empty;
        /// <summary>
        /// 会员名
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        private string m_Email = string.Empty;
        /// <summary>
        /// 电子邮件
        /// </summary>
        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }

        private decimal m_MoneyTotal;
        /// <summary>
        /// 订单金额
        /// </summary>
        public decimal MoneyTotal
        {
            get { return m_MoneyTotal; }
            set { m_MoneyTotal = value; }
        }

        private decimal m_MoneyReceipt;
        /// <summary>
        /// 订单已收款
        /// </summary>
        public decimal MoneyReceipt
        {
            get { return m_MoneyReceipt; }
            set { m_MoneyReceipt = value; }
        }

        private decimal m_Money;
        /// <summary>
        /// 本次付款金额
        /// </summary>
        public decimal Money
        {
            get { return m_Money; }
            set { m_Money = value; }
        }

        /// <summary>
        /// Not nullable, unlike the dates on the producer record, so an unset date reads as
        /// DateTime.MinValue instead of null. Code looking for a missing date has to compare
        /// against that value.
        /// </summary>
        private DateTime m_RemittanceData;
        /// <summary>
        /// 付款（汇款）日期
        /// </summary>
        public DateTime RemittanceData
        {
            get { return m_RemittanceData; }
            set { m_RemittanceData = value; }
        }

        /// <summary>
        /// Empty by default. Nothing here requires a bank to be set, whatever the kind of payment.
        /// </summary>
        private string m_Bank = string.Empty;
        /// <summary>
        /// 汇入的银行
        /// </summary>
        public string Bank
        {
            get { return m_Bank; }
            set { m_Bank = value; }
        }

        #endregion
    }
}
