using System;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 优惠券
    /// </summary>
    public sealed class CouponItem
    {
        private CouponItem() { }

        private static readonly ICouponItem dal = DataAccess.CreateCouponItem();

        /// <summary>
        /// 按号码取得优惠券，没有时 IsNull 为 true
        /// </summary>
        public static CouponItemInfo GetCouponItem(string couponNum)
        {
            return dal.GetCouponItem(couponNum);
        }

        /// <summary>
        /// 按号码取得会员 userId 的优惠券，没有时 IsNull 为 true
        /// </summary>
        public static CouponItemInfo GetCouponItemInfo(string couponNum, int userId)
        {
            return dal.GetCouponItemInfo(couponNum, userId);
        }

        /// <summary>
        /// 会员 userId 的（或未指定会员的）优惠券使用一次
        /// </summary>
        public static bool AddUseTimes(string couponNum, int userId)
        {
            return dal.AddUseTimes(couponNum, userId, 1);
        }

        /// <summary>
        /// 会员 userId 的（或未指定会员的）优惠券退回一次使用
        /// </summary>
        public static bool DecreaseUseTimes(string couponNum, int userId)
        {
            return dal.AddUseTimes(couponNum, userId, -1);
        }
    }
}
