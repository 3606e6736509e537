/*
 * Bundles a coupon rule, one of that rule's coupons and the holding member's name into one
 * serializable object. It only holds references: nothing checks that the coupon's CouponId matches
 * the rule's CouponId.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 优惠券的一张券：券所属的优惠券规则、券本身及持有它的会员
    /// </summary>
    [Serializable]
    public class CouponDetailInfo
    {
        /// <summary>
        /// 初始化 CouponDetailInfo 类的新实例。
        /// </summary>
        public CouponDetailInfo()
        {
        }

        #region 属性

        /// <summary>
        /// Both object references start null and are stored as passed, without copying.
        /// </summary>
        private CouponInfo m_CouponInfo;
        /// <summary>
        /// 优惠券规则
        /// </summary>
        public CouponInfo CouponInfo
        {
            get { return m_CouponInfo; }
            set { m_CouponInfo = value; }
        }

        private CouponItemInfo m_CouponItemInfo;
        /// <summary>
        /// 券
        /// </summary>
        public CouponItemInfo CouponItemInfo
        {
            get { return m_CouponItemInfo; }
            set { m_CouponItemInfo = value; }
        }

        private string m_UserName;
        /// <summary>
        /// 持有券的会员
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        #endregion
    }
}
