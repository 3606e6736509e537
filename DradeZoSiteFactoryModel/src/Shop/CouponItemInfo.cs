/*
 * Represents one issued coupon under a rule. It holds the coupon number, the owning rule's ID, the
 * member who claimed it, the order that produced it, the times it has been used and when it was
 * made. It is a serializable, unchecked record whose IsNull is set only by the bool constructor.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 优惠券（PE_CouponItem）
    /// </summary>
    [Serializable]
    public class CouponItemInfo
    {
        /// <summary>
        /// 初始化 CouponItemInfo 类的新实例。
        /// </summary>
        public CouponItemInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public CouponItemInfo(bool isNull)
        {
            // This is the only writer of m_IsNull.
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

        private int m_ItemId;
        /// <summary>
        /// 优惠券ID
        /// </summary>
        public int ItemId
        {
            get { return m_ItemId; }
            set { m_ItemId = value; }
        }

        /// <summary>
        /// The rule is referenced by value only; no reference to a CouponInfo object is held.
        /// </summary>
        private int m_CouponId;
        /// <summary>
        /// 所属优惠券规则ID
        /// </summary>
        public int CouponId
        {
            get { return m_CouponId; }
            set { m_CouponId = value; }
        }

        /// <summary>
        /// The number starts null and is not checked against CouponInfo.CouponNumPattern.
        /// </summary>
        private string m_CouponNum;
        /// <summary>
        /// 优惠券号码
        /// </summary>
        public string CouponNum
        {
            get { return m_CouponNum; }
            set { m_CouponNum = value; }
        }

        /// <summary>
        /// UserId and OrderId both default to 0 until they are set.
        /// </summary>
        private int m_UserId;
        /// <summary>
        /// 领取的会员ID
        /// </summary>
        public int UserId
        {
            get { return m_UserId; }
            set { m_UserId = value; }
        }

        private int m_OrderId;
        /// <summary>
        /// 生成它的订单ID
        /// </summary>
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }

        /// <summary>
        /// This counter is stored as given. Nothing here increments it or compares it with
        /// CouponInfo.LimitNum.
        /// </summary>
        private int m_UseTimes;
        /// <summary>
        /// 已使用次数
        /// </summary>
        public int UseTimes
        {
            get { return m_UseTimes; }
            set { m_UseTimes = value; }
        }

        private DateTime m_CreateTime;
        /// <summary>
        /// 生成时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return m_CreateTime; }
            set { m_CreateTime = value; }
        }

        #endregion
    }
}
