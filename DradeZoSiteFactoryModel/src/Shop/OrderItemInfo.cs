/*
 * Holds one line of an order as a plain serializable record. It carries the ids that link the line
 * to its order and product, a copy of the product's name, unit, weight and attributes, the prices
 * and quantity, service-term data and the rewards tied to the line. Every settable property reads
 * and writes its backing field directly, with no validation or computation, so the values agree
 * with each other only if whoever fills them in keeps them so. IsNull is the one read-only member
 * and can only be set through the bool constructor, which lets a lookup return a marker object
 * instead of null.
 */
using System;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 订单中的商品（PE_OrderItem）
    /// </summary>
    [Serializable]
    public class OrderItemInfo
    {
        /// <summary>
        /// 初始化 OrderItemInfo 类的新实例。
        /// </summary>
        public OrderItemInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public OrderItemInfo(bool isNull)
        {
            // The parameterless constructor leaves m_IsNull false, so only this overload can
            // produce an instance whose IsNull is true; every other field keeps its default either
            // way.
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// There is no setter, so the flag cannot change after construction; as a field of a
        /// Serializable class it is carried along when the instance is serialized.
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
        /// 订单项ID
        /// </summary>
        public int ItemId
        {
            get { return m_ItemId; }
            set { m_ItemId = value; }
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

        private int m_ProductId;
        /// <summary>
        /// 商品ID
        /// </summary>
        public int ProductId
        {
            get { return m_ProductId; }
            set { m_ProductId = value; }
        }

        /// <summary>
        /// The string fields of this class start as string.Empty rather than null, so a fresh
        /// instance can be read and concatenated without null checks, though a setter can still
        /// store null.
        /// </summary>
        private string m_TableName = string.Empty;
        /// <summary>
        /// 商品模型的表名（促销商品为空）
        /// </summary>
        public string TableName
        {
            get { return m_TableName; }
            set { m_TableName = value; }
        }

        private string m_ProductName = string.Empty;
        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName
        {
            get { return m_ProductName; }
            set { m_ProductName = value; }
        }

        private string m_Unit = string.Empty;
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get { return m_Unit; }
            set { m_Unit = value; }
        }

        /// <summary>
        /// Weight is a double while the money fields are decimal; decimal holds amounts such as
        /// 0.10 exactly, which double cannot.
        /// </summary>
        private double m_Weight;
        /// <summary>
        /// 重量
        /// </summary>
        public double Weight
        {
            get { return m_Weight; }
            set { m_Weight = value; }
        }

        private string m_Property = string.Empty;
        /// <summary>
        /// 商品属性
        /// </summary>
        public string Property
        {
            get { return m_Property; }
            set { m_Property = value; }
        }

        /// <summary>
        /// Stored as a raw int with no range check, unlike the enum-typed ProductCharacter below
        /// it.
        /// </summary>
        private int m_SaleType;
        /// <summary>
        /// 销售类型
        /// </summary>
        public int SaleType
        {
            get { return m_SaleType; }
            set { m_SaleType = value; }
        }

        private ProductCharacter m_ProductCharacter;
        /// <summary>
        /// 商品性质
        /// </summary>
        public ProductCharacter ProductCharacter
        {
            get { return m_ProductCharacter; }
            set { m_ProductCharacter = value; }
        }

        private decimal m_PriceMarket;
        /// <summary>
        /// 市场价
        /// </summary>
        public decimal PriceMarket
        {
            get { return m_PriceMarket; }
            set { m_PriceMarket = value; }
        }

        private decimal m_Price;
        /// <summary>
        /// 单价
        /// </summary>
        public decimal Price
        {
            get { return m_Price; }
            set { m_Price = value; }
        }

        /// <summary>
        /// TruePrice, Price and PriceMarket are separate fields: setting one never changes another,
        /// and nothing here compares them.
        /// </summary>
        private decimal m_TruePrice;
        /// <summary>
        /// 实际单价
        /// </summary>
        public decimal TruePrice
        {
            get { return m_TruePrice; }
            set { m_TruePrice = value; }
        }

        private int m_Amount;
        /// <summary>
        /// 数量
        /// </summary>
        public int Amount
        {
            get { return m_Amount; }
            set { m_Amount = value; }
        }

        /// <summary>
        /// Held as given and not recomputed when TruePrice or Amount changes, so a caller that
        /// edits either of them must also set SubTotal.
        /// </summary>
        private decimal m_SubTotal;
        /// <summary>
        /// 小计
        /// </summary>
        public decimal SubTotal
        {
            get { return m_SubTotal; }
            set { m_SubTotal = value; }
        }

        /// <summary>
        /// If it is never set, it holds DateTime.MinValue, the default for a DateTime field.
        /// </summary>
        private DateTime m_BeginDate;
        /// <summary>
        /// 服务开始日期
        /// </summary>
        public DateTime BeginDate
        {
            get { return m_BeginDate; }
            set { m_BeginDate = value; }
        }

        private int m_ServiceTerm;
        /// <summary>
        /// 服务期限
        /// </summary>
        public int ServiceTerm
        {
            get { return m_ServiceTerm; }
            set { m_ServiceTerm = value; }
        }

        /// <summary>
        /// ServiceTerm is only a count and needs this unit to have meaning, so the two are read
        /// together; an unset unit holds the enum's zero value.
        /// </summary>
        private ServiceTermUnit m_ServiceTermUnit;
        /// <summary>
        /// 服务期限单位
        /// </summary>
        public ServiceTermUnit ServiceTermUnit
        {
            get { return m_ServiceTermUnit; }
            set { m_ServiceTermUnit = value; }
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

        /// <summary>
        /// PresentMoney is decimal while PresentPoint and PresentExp are ints, so only the first
        /// can hold a fractional amount.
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

        #endregion
    }
}
