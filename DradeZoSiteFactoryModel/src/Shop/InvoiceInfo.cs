/*
 * Represents one invoice together with figures copied from its order: order number, client, member
 * name, email, and the order's total and received amounts. These are held next to the invoice's
 * own fields. Strings start as string.Empty and dates as DateTime.MinValue, so an unfilled
 * property is empty rather than null. The bool constructor builds the placeholder used when no
 * invoice matches, so check IsNull before trusting any other value.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 发票（PE_InvoiceItem），读出时带上订单的客户与金额
    /// </summary>
    [Serializable]
    public class InvoiceInfo
    {
        /// <summary>
        /// 初始化 InvoiceInfo 类的新实例。
        /// </summary>
        public InvoiceInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public InvoiceInfo(bool isNull)
        {
            // The only way to set IsNull, which is read-only; the parameterless constructor leaves
            // it false.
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

        private int m_InvoiceId;
        /// <summary>
        /// 发票ID
        /// </summary>
        public int InvoiceId
        {
            get { return m_InvoiceId; }
            set { m_InvoiceId = value; }
        }

        /// <summary>
        /// OrderId is the numeric key and OrderNum the display number of the same order. Both are
        /// stored separately, and nothing here keeps them in step.
        /// </summary>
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

        /// <summary>
        /// Raw int code with no enum or range check, so any number is accepted.
        /// </summary>
        private int m_InvoiceType;
        /// <summary>
        /// 发票类型
        /// </summary>
        public int InvoiceType
        {
            get { return m_InvoiceType; }
            set { m_InvoiceType = value; }
        }

        private string m_InvoiceNum = string.Empty;
        /// <summary>
        /// 发票号码
        /// </summary>
        public string InvoiceNum
        {
            get { return m_InvoiceNum; }
            set { m_InvoiceNum = value; }
        }

        private string m_InvoiceTitle = string.Empty;
        /// <summary>
        /// 发票抬头
        /// </summary>
        public string InvoiceTitle
        {
            get { return m_InvoiceTitle; }
            set { m_InvoiceTitle = value; }
        }

        private string m_InvoiceContent = string.Empty;
        /// <summary>
        /// 发票内容
        /// </summary>
        public string InvoiceContent
        {
            get { return m_InvoiceContent; }
            set { m_InvoiceContent = value; }
        }

        /// <summary>
        /// An unset date stays at DateTime.MinValue, because DateTime is a value type with no empty
        /// state. Callers may need to treat that value as "no date".
        /// </summary>
        private DateTime m_InvoiceDate;
        /// <summary>
        /// 开票日期
        /// </summary>
        public DateTime InvoiceDate
        {
            get { return m_InvoiceDate; }
            set { m_InvoiceDate = value; }
        }

        /// <summary>
        /// Do not confuse this with MoneyTotal below. TotalMoney belongs to the invoice and
        /// MoneyTotal to the order, and the two are set independently.
        /// </summary>
        private decimal m_TotalMoney;
        /// <summary>
        /// 发票金额
        /// </summary>
        public decimal TotalMoney
        {
            get { return m_TotalMoney; }
            set { m_TotalMoney = value; }
        }

        private string m_Drawer = string.Empty;
        /// <summary>
        /// 开票人
        /// </summary>
        public string Drawer
        {
            get { return m_Drawer; }
            set { m_Drawer = value; }
        }

        private string m_Inputer = string.Empty;
        /// <summary>
        /// 录入者
        /// </summary>
        public string Inputer
        {
            get { return m_Inputer; }
            set { m_Inputer = value; }
        }

        /// <summary>
        /// InputTime records entry and InvoiceDate records issue. They are separate fields, and
        /// neither is filled automatically.
        /// </summary>
        private DateTime m_InputTime;
        /// <summary>
        /// 录入时间
        /// </summary>
        public DateTime InputTime
        {
            get { return m_InputTime; }
            set { m_InputTime = value; }
        }

        private string m_Memo = string.Empty;
        /// <summary>
        /// 内部记录
        /// </summary>
        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        /// <summary>
        /// MoneyTotal and MoneyReceipt carry the order's figures as read with the invoice.
        /// Assigning them changes only this object; the class does nothing to the order itself.
        /// </summary>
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

        #endregion
    }
}
