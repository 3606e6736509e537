/*
 * Defines a coupon rule: its face value, numbering pattern, issue and use windows, and per-coupon
 * use limit. It also holds the allowed member groups, the minimum order total, how coupons are
 * generated and which products they apply to. Each of the two enum-typed fields pairs with a
 * free-text content field whose meaning depends on the chosen enum value. All properties store
 * values unchecked, and IsNull is set only through the bool constructor for a not-found
 * placeholder.
 */
using System;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 优惠券规则（PE_Coupon）
    /// </summary>
    [Serializable]
    public class CouponInfo
    {
        /// <summary>
        /// 初始化 CouponInfo 类的新实例。
        /// </summary>
        public CouponInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public CouponInfo(bool isNull)
        {
            // This is the sole writer of m_IsNull, so a default instance reports a real rule.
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

        private int m_CouponId;
        /// <summary>
        /// 优惠券ID
        /// </summary>
        public int CouponId
        {
            get { return m_CouponId; }
            set { m_CouponId = value; }
        }

        private string m_CouponName;
        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string CouponName
        {
            get { return m_CouponName; }
            set { m_CouponName = value; }
        }

        private string m_CouponNumPattern;
        /// <summary>
        /// 优惠券号码的格式
        /// </summary>
        public string CouponNumPattern
        {
            get { return m_CouponNumPattern; }
            set { m_CouponNumPattern = value; }
        }

        private decimal m_Money;
        /// <summary>
        /// 面值
        /// </summary>
        public decimal Money
        {
            get { return m_Money; }
            set { m_Money = value; }
        }

        /// <summary>
        /// The state is a plain int rather than an enum, so values other than the documented one
        /// are stored unchanged.
        /// </summary>
        private int m_State;
        /// <summary>
        /// 状态：1 启用
        /// </summary>
        public int State
        {
            get { return m_State; }
            set { m_State = value; }
        }

        /// <summary>
        /// The issue window and the use window are independent of each other. No check keeps
        /// BeginDate before EndDate or UseBeginDate before UseEndDate, and unset dates stay
        /// DateTime.MinValue.
        /// </summary>
        private DateTime m_BeginDate;
        /// <summary>
        /// 发放开始日期
        /// </summary>
        public DateTime BeginDate
        {
            get { return m_BeginDate; }
            set { m_BeginDate = value; }
        }

        private DateTime m_EndDate;
        /// <summary>
        /// 发放结束日期
        /// </summary>
        public DateTime EndDate
        {
            get { return m_EndDate; }
            set { m_EndDate = value; }
        }

        private DateTime m_UseBeginDate;
        /// <summary>
        /// 使用开始日期
        /// </summary>
        public DateTime UseBeginDate
        {
            get { return m_UseBeginDate; }
            set { m_UseBeginDate = value; }
        }

        private DateTime m_UseEndDate;
        /// <summary>
        /// 使用结束日期
        /// </summary>
        public DateTime UseEndDate
        {
            get { return m_UseEndDate; }
            set { m_UseEndDate = value; }
        }

        /// <summary>
        /// This limit counts uses per coupon, not per rule. The per-coupon tally lives in
        /// CouponItemInfo.UseTimes, and no comparison between the two happens in this class.
        /// </summary>
        private int m_LimitNum;
        /// <summary>
        /// 每张优惠券可使用的次数
        /// </summary>
        public int LimitNum
        {
            get { return m_LimitNum; }
            set { m_LimitNum = value; }
        }

        /// <summary>
        /// The group IDs are kept as one string such as "1,3,5". Splitting and parsing them is left
        /// to callers, and a null or empty value passes through.
        /// </summary>
        private string m_UserGroup;
        /// <summary>
        /// 可使用的会员组ID，以逗号分隔
        /// </summary>
        public string UserGroup
        {
            get { return m_UserGroup; }
            set { m_UserGroup = value; }
        }

        /// <summary>
        /// The threshold is a decimal. A value of 0 is stored like any other, and no sign check is
        /// made.
        /// </summary>
        private decimal m_OrderTotalMoney;
        /// <summary>
        /// 订单金额满多少才可使用
        /// </summary>
        public decimal OrderTotalMoney
        {
            get { return m_OrderTotalMoney; }
            set { m_OrderTotalMoney = value; }
        }

        /// <summary>
        /// This starts at the enum's zero value until it is set.
        /// </summary>
        private CouponCreateType m_CouponCreateType;
        /// <summary>
        /// 生成方式
        /// </summary>
        public CouponCreateType CouponCreateType
        {
            get { return m_CouponCreateType; }
            set { m_CouponCreateType = value; }
        }

        /// <summary>
        /// One string serves several meanings depending on CouponCreateType, for example "12,15"
        /// for IDs or "200" for an amount. Nothing here validates it against the chosen type.
        /// </summary>
        private string m_CouponCreateContent;
        /// <summary>
        /// 生成条件：模型ID或商品ID（以逗号分隔），或订单金额
        /// </summary>
        public string CouponCreateContent
        {
            get { return m_CouponCreateContent; }
            set { m_CouponCreateContent = value; }
        }

        private ProductLimitType m_ProductLimitType;
        /// <summary>
        /// 商品限制
        /// </summary>
        public ProductLimitType ProductLimitType
        {
            get { return m_ProductLimitType; }
            set { m_ProductLimitType = value; }
        }

        /// <summary>
        /// This is read together with ProductLimitType in the same way as the creation pair, and
        /// the two are not checked for consistency.
        /// </summary>
        private string m_ProductLimitContent;
        /// <summary>
        /// 限制的模型ID或商品ID，以逗号分隔
        /// </summary>
        public string ProductLimitContent
        {
            get { return m_ProductLimitContent; }
            set { m_ProductLimitContent = value; }
        }

        /// <summary>
        /// This is the number of coupons to create together; any int is accepted, including 0.
        /// </summary>
        private int m_CouponItemNum;
        /// <summary>
        /// 同时生成的优惠券数量
        /// </summary>
        public int CouponItemNum
        {
            get { return m_CouponItemNum; }
            set { m_CouponItemNum = value; }
        }

        #endregion
    }
}
