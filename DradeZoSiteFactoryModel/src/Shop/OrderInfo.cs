/*
 * Holds one order: identifiers, customer and consignee contact data, money amounts, payment and
 * delivery choices, status enums, rewards granted, printing state and a table of custom fields.
 * Apart from Clone it has no logic; each property reads and writes its own private field, with no
 * checks between them. Strings start as string.Empty, dates as DateTime.MinValue and Fields as
 * null. Clone gives a shallow copy whose Fields table is the same object as the original's.
 */
using System;
using System.Data;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 订单（PE_Orders）
    /// </summary>
    [Serializable]
    public class OrderInfo
    {
        /// <summary>
        /// 初始化 OrderInfo 类的新实例。
        /// </summary>
        public OrderInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public OrderInfo(bool isNull)
        {
            // Sets the read-only IsNull flag; this is the only way to obtain an instance that
            // reports no record.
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
        /// OrderId is the numeric key and OrderNum the display number. Other models in this
        /// namespace refer to orders by one or the other: InvoiceInfo and OrderFeedbackInfo by
        /// OrderId, OrderHistoryInfo by OrderNum.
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

        private string m_UserName = string.Empty;
        /// <summary>
        /// 会员名
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        /// <summary>
        /// AgentName, UserName and ClientName are separate strings, and nothing here requires any
        /// of them to be filled.
        /// </summary>
        private string m_AgentName = string.Empty;
        /// <summary>
        /// 代理商名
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

        private string m_ClientName = string.Empty;
        /// <summary>
        /// 客户名称
        /// </summary>
        public string ClientName
        {
            get { return m_ClientName; }
            set { m_ClientName = value; }
        }

        /// <summary>
        /// MoneyTotal and MoneyGoods are stored separately and never recomputed. The class does not
        /// derive the total from goods, freight or discounts, so whoever changes one amount must
        /// update the others.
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

        private decimal m_MoneyGoods;
        /// <summary>
        /// 商品金额
        /// </summary>
        public decimal MoneyGoods
        {
            get { return m_MoneyGoods; }
            set { m_MoneyGoods = value; }
        }

        /// <summary>
        /// NeedInvoice, InvoiceContent and Invoiced are independent. Invoiced can be true while
        /// NeedInvoice is false, because no rule links them in this class.
        /// </summary>
        private bool m_NeedInvoice;
        /// <summary>
        /// 是否需要发票
        /// </summary>
        public bool NeedInvoice
        {
            get { return m_NeedInvoice; }
            set { m_NeedInvoice = value; }
        }

        private string m_InvoiceContent = string.Empty;
        /// <summary>
        /// 发票信息
        /// </summary>
        public string InvoiceContent
        {
            get { return m_InvoiceContent; }
            set { m_InvoiceContent = value; }
        }

        private bool m_Invoiced;
        /// <summary>
        /// 是否已开发票
        /// </summary>
        public bool Invoiced
        {
            get { return m_Invoiced; }
            set { m_Invoiced = value; }
        }

        /// <summary>
        /// Not capped by MoneyTotal, and no balance is computed. For an order of 200 with 50
        /// received, the remaining 150 has to be worked out by the caller.
        /// </summary>
        private decimal m_MoneyReceipt;
        /// <summary>
        /// 已收款
        /// </summary>
        public decimal MoneyReceipt
        {
            get { return m_MoneyReceipt; }
            set { m_MoneyReceipt = value; }
        }

        private DateTime m_BeginDate;
        /// <summary>
        /// 订单开始日期
        /// </summary>
        public DateTime BeginDate
        {
            get { return m_BeginDate; }
            set { m_BeginDate = value; }
        }

        /// <summary>
        /// BeginDate and InputTime are separate fields. Neither is set on construction, so both
        /// start at DateTime.MinValue.
        /// </summary>
        private DateTime m_InputTime;
        /// <summary>
        /// 下单时间
        /// </summary>
        public DateTime InputTime
        {
            get { return m_InputTime; }
            set { m_InputTime = value; }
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

        private string m_Address = string.Empty;
        /// <summary>
        /// 收货地址
        /// </summary>
        public string Address
        {
            get { return m_Address; }
            set { m_Address = value; }
        }

        private string m_ZipCode = string.Empty;
        /// <summary>
        /// 邮政编码
        /// </summary>
        public string ZipCode
        {
            get { return m_ZipCode; }
            set { m_ZipCode = value; }
        }

        private string m_Mobile = string.Empty;
        /// <summary>
        /// 手机
        /// </summary>
        public string Mobile
        {
            get { return m_Mobile; }
            set { m_Mobile = value; }
        }

        private string m_Phone = string.Empty;
        /// <summary>
        /// 电话
        /// </summary>
        public string Phone
        {
            get { return m_Phone; }
            set { m_Phone = value; }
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
        /// Both ids are plain ints, not loaded objects. The delivery settings held in
        /// DeliverTypeInfo must be fetched separately using the DeliverType id.
        /// </summary>
        private int m_PaymentType;
        /// <summary>
        /// 付款方式ID
        /// </summary>
        public int PaymentType
        {
            get { return m_PaymentType; }
            set { m_PaymentType = value; }
        }

        private int m_DeliverType;
        /// <summary>
        /// 送货方式ID
        /// </summary>
        public int DeliverType
        {
            get { return m_DeliverType; }
            set { m_DeliverType = value; }
        }

        /// <summary>
        /// Enum values from the Enumerations namespace. An order that was never assigned a status
        /// holds the enum's zero value.
        /// </summary>
        private OrderStatus m_Status;
        /// <summary>
        /// 订单状态
        /// </summary>
        public OrderStatus Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        private DeliverStatus m_DeliverStatus;
        /// <summary>
        /// 物流状态
        /// </summary>
        public DeliverStatus DeliverStatus
        {
            get { return m_DeliverStatus; }
            set { m_DeliverStatus = value; }
        }

        private bool m_EnableDownload;
        /// <summary>
        /// 是否开通下载
        /// </summary>
        public bool EnableDownload
        {
            get { return m_EnableDownload; }
            set { m_EnableDownload = value; }
        }

        /// <summary>
        /// The rewards use different types: PresentMoney is decimal, while PresentPoint and
        /// PresentExp are int, so fractional points cannot be stored.
        /// </summary>
        private decimal m_PresentMoney;
        /// <summary>
        /// 返还的现金券
        /// </summary>
        public decimal PresentMoney
        {
            get { return m_PresentMoney; }
            set { m_PresentMoney = value; }
        }

        private int m_PresentPoint;
        /// <summary>
        /// 赠送的点券
        /// </summary>
        public int PresentPoint
        {
            get { return m_PresentPoint; }
            set { m_PresentPoint = value; }
        }

        private int m_PresentExp;
        /// <summary>
        /// 赠送的积分
        /// </summary>
        public int PresentExp
        {
            get { return m_PresentExp; }
            set { m_PresentExp = value; }
        }

        /// <summary>
        /// Stored as double while the amounts are decimal, so applying it to MoneyGoods needs an
        /// explicit conversion in C#.
        /// </summary>
        private double m_DiscountPayment;
        /// <summary>
        /// 付款方式折扣率
        /// </summary>
        public double DiscountPayment
        {
            get { return m_DiscountPayment; }
            set { m_DiscountPayment = value; }
        }

        private decimal m_ChargeDeliver;
        /// <summary>
        /// 运费
        /// </summary>
        public decimal ChargeDeliver
        {
            get { return m_ChargeDeliver; }
            set { m_ChargeDeliver = value; }
        }

        private string m_Memo = string.Empty;
        /// <summary>
        /// 备注
        /// </summary>
        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        /// <summary>
        /// OrderKind is the enum distinguishing ordinary from points goods. It is unrelated to the
        /// int OrderType further down, and the two are easy to confuse.
        /// </summary>
        private OrderKind m_OrderKind;
        /// <summary>
        /// 订单类型（普通商品或积分商品）
        /// </summary>
        public OrderKind OrderKind
        {
            get { return m_OrderKind; }
            set { m_OrderKind = value; }
        }

        private string m_AdminName = string.Empty;
        /// <summary>
        /// 录入订单的管理员
        /// </summary>
        public string AdminName
        {
            get { return m_AdminName; }
            set { m_AdminName = value; }
        }

        private string m_Functionary = string.Empty;
        /// <summary>
        /// 跟单员
        /// </summary>
        public string Functionary
        {
            get { return m_Functionary; }
            set { m_Functionary = value; }
        }

        /// <summary>
        /// Plain int. Nothing here checks it against an existing coupon, and a new order holds 0.
        /// </summary>
        private int m_CouponId;
        /// <summary>
        /// 使用的优惠券ID
        /// </summary>
        public int CouponId
        {
            get { return m_CouponId; }
            set { m_CouponId = value; }
        }

        /// <summary>
        /// PrintState and PrintTime are set independently. An order never printed keeps PrintTime
        /// at DateTime.MinValue unless a caller assigns it.
        /// </summary>
        private bool m_PrintState;
        /// <summary>
        /// 是否已打印
        /// </summary>
        public bool PrintState
        {
            get { return m_PrintState; }
            set { m_PrintState = value; }
        }

        private DateTime m_PrintTime;
        /// <summary>
        /// 最后打印时间
        /// </summary>
        public DateTime PrintTime
        {
            get { return m_PrintTime; }
            set { m_PrintTime = value; }
        }

        private int m_OrderType;
        /// <summary>
        /// 订单类别（数据字典 PE_Orders.OrderType 的选项值）
        /// </summary>
        public int OrderType
        {
            get { return m_OrderType; }
            set { m_OrderType = value; }
        }

        /// <summary>
        /// Null until assigned. Clone below copies only this reference, so the clone and the
        /// original read and write the same DataTable.
        /// </summary>
        private DataTable m_Fields;
        /// <summary>
        /// 订单的自定义字段（FieldName、FieldValue、FieldType、FieldLevel），订单模型的表中 ID 为订单ID的行
        /// </summary>
        public DataTable Fields
        {
            get { return m_Fields; }
            set { m_Fields = value; }
        }

        #endregion

        /// <summary>
        /// 复制一份订单（修改订单前保存旧值，以记录修改了哪些字段）
        /// </summary>
        public OrderInfo Clone()
        {
            // MemberwiseClone copies every field shallowly. Value fields, enums and the IsNull
            // flag are duplicated. String references are shared, which is harmless because strings
            // are immutable. m_Fields points at the same table, so a change to its rows after
            // cloning appears in both objects.
            return (OrderInfo)MemberwiseClone();
        }
    }
}
