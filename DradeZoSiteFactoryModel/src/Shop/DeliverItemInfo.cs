/*
 * Carries one delivery or return record together with order data read alongside it. The order data
 * covers the client and member names, the contact, the email, the order total, the amount received
 * and the delivery method's name. The record's own fields cover the order link, the date, the
 * direction, the handler, the courier, the tracking number, the notes and whether the goods were
 * received. Every string field starts as string.Empty, so a fresh instance has no null strings
 * until a caller assigns one. IsNull is set only by the bool constructor.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 发货与退货记录（PE_DeliverItem），读出时带上订单的客户、金额与送货方式
    /// </summary>
    [Serializable]
    public class DeliverItemInfo
    {
        /// <summary>
        /// 初始化 DeliverItemInfo 类的新实例。
        /// </summary>
        public DeliverItemInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public DeliverItemInfo(bool isNull)
        {
            // This is the sole writer of m_IsNull; default construction leaves it false.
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

        private int m_DeliverId;
        /// <summary>
        /// 记录ID
        /// </summary>
        public int DeliverId
        {
            get { return m_DeliverId; }
            set { m_DeliverId = value; }
        }

        /// <summary>
        /// OrderId and OrderNum are stored independently, and nothing keeps them pointing at the
        /// same order.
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

        /// <summary>
        /// The date is not nullable, so an unset date is DateTime.MinValue.
        /// </summary>
        private DateTime m_DeliverDate;
        /// <summary>
        /// 发货（退货）日期
        /// </summary>
        public DateTime DeliverDate
        {
            get { return m_DeliverDate; }
            set { m_DeliverDate = value; }
        }

        /// <summary>
        /// The direction is a plain int, so values other than 1 and 2, including the default 0, are
        /// stored unchanged. It is not checked against the sign of
        /// DeliverItemDetailsInfo.ProductNum.
        /// </summary>
        private int m_DeliverDirection;
        /// <summary>
        /// 方向：1 发货，2 退货
        /// </summary>
        public int DeliverDirection
        {
            get { return m_DeliverDirection; }
            set { m_DeliverDirection = value; }
        }

        private string m_HandlerName = string.Empty;
        /// <summary>
        /// 经手人
        /// </summary>
        public string HandlerName
        {
            get { return m_HandlerName; }
            set { m_HandlerName = value; }
        }

        /// <summary>
        /// CourierId and the ExpressCompany text are held separately, and nothing keeps the two in
        /// step.
        /// </summary>
        private int m_CourierId;
        /// <summary>
        /// 快递公司ID
        /// </summary>
        public int CourierId
        {
            get { return m_CourierId; }
            set { m_CourierId = value; }
        }

        private string m_ExpressCompany = string.Empty;
        /// <summary>
        /// 快递公司
        /// </summary>
        public string ExpressCompany
        {
            get { return m_ExpressCompany; }
            set { m_ExpressCompany = value; }
        }

        /// <summary>
        /// The tracking number is kept as a string, so leading zeros and letters survive.
        /// </summary>
        private string m_ExpressNumber = string.Empty;
        /// <summary>
        /// 快递单号
        /// </summary>
        public string ExpressNumber
        {
            get { return m_ExpressNumber; }
            set { m_ExpressNumber = value; }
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

        private string m_Remark = string.Empty;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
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
        /// This defaults to false until it is set.
        /// </summary>
        private bool m_Received;
        /// <summary>
        /// 是否已签收
        /// </summary>
        public bool Received
        {
            get { return m_Received; }
            set { m_Received = value; }
        }

        /// <summary>
        /// From here on the fields hold order data. Their setters write only to this object's
        /// fields, so changing them does not alter the order they were read from.
        /// </summary>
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

        private string m_ContacterName = string.Empty;
        /// <summary>
        /// 收货人
        /// </summary>
        public string ContacterName
        {
            get { return m_ContacterName; }
            set { m_ContacterName = value; }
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
        /// Both order amounts are independent decimals, and nothing here keeps MoneyReceipt at or
        /// below MoneyTotal.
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

        private string m_DeliverTypeName = string.Empty;
        /// <summary>
        /// 送货方式
        /// </summary>
        public string DeliverTypeName
        {
            get { return m_DeliverTypeName; }
            set { m_DeliverTypeName = value; }
        }

        #endregion
    }
}
