/*
 * Holds one delivery method's settings as a serializable data object. These cover how freight is
 * charged, the order-amount thresholds that reduce or waive it, the lower and upper limits on the
 * fee, and how tax is applied. It has no behaviour: every property is a plain get/set over a
 * private field, and nothing checks ranges or whether the fields agree with each other. An
 * instance comes from either the parameterless constructor, with its properties filled in
 * afterwards, or the bool constructor, which marks a missing record, so callers read IsNull before
 * the rest.
 */
using System;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 送货方式（PE_DeliverType）
    /// </summary>
    [Serializable]
    public class DeliverTypeInfo
    {
        /// <summary>
        /// 初始化 DeliverTypeInfo 类的新实例。
        /// </summary>
        public DeliverTypeInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public DeliverTypeInfo(bool isNull)
        {
            // Only this constructor can set the flag, because IsNull has no setter. An instance
            // built with true keeps every other property at its default: 0, false, or null for
            // strings.
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// False for any instance built without arguments, so an object filled from a real record
        /// never reports itself empty.
        /// </summary>
        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此记录）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_TypeId;
        /// <summary>
        /// 送货方式ID
        /// </summary>
        public int TypeId
        {
            get { return m_TypeId; }
            set { m_TypeId = value; }
        }

        /// <summary>
        /// The string fields in this class have no initializer, so TypeName and Intro are null, not
        /// empty, until assigned. Check for null before using them; most other models in this
        /// namespace start their strings at string.Empty instead.
        /// </summary>
        private string m_TypeName;
        /// <summary>
        /// 送货方式名称
        /// </summary>
        public string TypeName
        {
            get { return m_TypeName; }
            set { m_TypeName = value; }
        }

        private string m_Intro;
        /// <summary>
        /// 说明
        /// </summary>
        public string Intro
        {
            get { return m_Intro; }
            set { m_Intro = value; }
        }

        /// <summary>
        /// Kept as a raw int, not an enum, so any value outside the documented codes is stored
        /// unchanged and no error is raised.
        /// </summary>
        private int m_ChargeType;
        /// <summary>
        /// 运费计算方式：0 免费，1 按重量，2 按百分比，3 固定值
        /// </summary>
        public int ChargeType
        {
            get { return m_ChargeType; }
            set { m_ChargeType = value; }
        }

        private bool m_IsDefault;
        /// <summary>
        /// 是否默认
        /// </summary>
        public bool IsDefault
        {
            get { return m_IsDefault; }
            set { m_IsDefault = value; }
        }

        private bool m_IsDisabled;
        /// <summary>
        /// 是否禁用
        /// </summary>
        public bool IsDisabled
        {
            get { return m_IsDisabled; }
            set { m_IsDisabled = value; }
        }

        private int m_OrderId;
        /// <summary>
        /// 排序
        /// </summary>
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }

        /// <summary>
        /// Like ChargeType, a raw int with no range check. Its codes are not defined in this class,
        /// so any value is accepted.
        /// </summary>
        private int m_ReleaseType;
        /// <summary>
        /// 运费减免方式
        /// </summary>
        public int ReleaseType
        {
            get { return m_ReleaseType; }
            set { m_ReleaseType = value; }
        }

        /// <summary>
        /// The three MinMoney thresholds, ReleaseCharge and MaxCharge are separate decimals.
        /// Nothing here orders the thresholds, so MinMoney1 may be larger than MinMoney3.
        /// </summary>
        private decimal m_MinMoney1;
        /// <summary>
        /// 减免条件一的订单金额（固定值方式时为运费）
        /// </summary>
        public decimal MinMoney1
        {
            get { return m_MinMoney1; }
            set { m_MinMoney1 = value; }
        }

        private decimal m_ReleaseCharge;
        /// <summary>
        /// 减免的运费
        /// </summary>
        public decimal ReleaseCharge
        {
            get { return m_ReleaseCharge; }
            set { m_ReleaseCharge = value; }
        }

        private decimal m_MinMoney2;
        /// <summary>
        /// 减免条件二的订单金额
        /// </summary>
        public decimal MinMoney2
        {
            get { return m_MinMoney2; }
            set { m_MinMoney2 = value; }
        }

        private decimal m_MaxCharge;
        /// <summary>
        /// 最多收取的运费
        /// </summary>
        public decimal MaxCharge
        {
            get { return m_MaxCharge; }
            set { m_MaxCharge = value; }
        }

        private decimal m_MinMoney3;
        /// <summary>
        /// 减免条件三（免运费）的订单金额
        /// </summary>
        public decimal MinMoney3
        {
            get { return m_MinMoney3; }
            set { m_MinMoney3 = value; }
        }

        /// <summary>
        /// ChargeMin and ChargeMax are independent fields; nothing in this class keeps ChargeMin at
        /// or below ChargeMax.
        /// </summary>
        private decimal m_ChargeMin;
        /// <summary>
        /// 最低运费
        /// </summary>
        public decimal ChargeMin
        {
            get { return m_ChargeMin; }
            set { m_ChargeMin = value; }
        }

        private decimal m_ChargeMax;
        /// <summary>
        /// 最高运费
        /// </summary>
        public decimal ChargeMax
        {
            get { return m_ChargeMax; }
            set { m_ChargeMax = value; }
        }

        /// <summary>
        /// Whole percentages only, because the type is int. A value of 5 means five per cent, and a
        /// rate such as 2.5 cannot be held.
        /// </summary>
        private int m_ChargePercent;
        /// <summary>
        /// 运费占订单金额的百分比
        /// </summary>
        public int ChargePercent
        {
            get { return m_ChargePercent; }
            set { m_ChargePercent = value; }
        }

        private TaxRateType m_IncludeTax;
        /// <summary>
        /// 含税方式
        /// </summary>
        public TaxRateType IncludeTax
        {
            get { return m_IncludeTax; }
            set { m_IncludeTax = value; }
        }

        /// <summary>
        /// Stored as double while every money field above is decimal, so combining it with an
        /// amount needs an explicit conversion in C#.
        /// </summary>
        private double m_TaxRate;
        /// <summary>
        /// 税率（%）
        /// </summary>
        public double TaxRate
        {
            get { return m_TaxRate; }
            set { m_TaxRate = value; }
        }

        #endregion
    }
}
