/*
 * Describes a payment method: its name, description, discount percentage, sort position, default
 * and disabled flags and category, plus the IsNull marker used when no record exists. Every
 * property except IsNull is a plain get/set.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 付款方式（PE_PaymentType）
    /// </summary>
    [Serializable]
    public class PaymentTypeInfo
    {
        /// <summary>
        /// 初始化 PaymentTypeInfo 类的新实例。
        /// </summary>
        public PaymentTypeInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public PaymentTypeInfo(bool isNull)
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

        private int m_TypeId;
        /// <summary>
        /// 付款方式ID
        /// </summary>
        public int TypeId
        {
            get { return m_TypeId; }
            set { m_TypeId = value; }
        }

        private string m_TypeName;
        /// <summary>
        /// 付款方式名称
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
        /// Discount is a float, not a decimal like the order amounts, so a value such as 97.3 is
        /// held only approximately in binary; the class does not limit it to any range.
        /// </summary>
        private float m_Discount;
        /// <summary>
        /// 折扣率（%）
        /// </summary>
        public float Discount
        {
            get { return m_Discount; }
            set { m_Discount = value; }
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
        /// This is a flag on a single object: nothing here stops several payment types from being
        /// marked default at once, or a default type from also being disabled.
        /// </summary>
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

        /// <summary>
        /// Kept as an int rather than an enum, so values other than 0 and 1 are accepted.
        /// </summary>
        private int m_Category;
        /// <summary>
        /// 类别（0 普通付款方式，1 在线支付）
        /// </summary>
        public int Category
        {
            get { return m_Category; }
            set { m_Category = value; }
        }

        #endregion
    }
}
