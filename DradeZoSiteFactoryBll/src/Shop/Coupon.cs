/*
 * Manages coupon rules and the coupon numbers issued under them, and decides whether a coupon can
 * be applied to an order. Rule records go through one data-access object and individual coupons
 * through another. AddCouponAndItem and Update save the rule first and only then write coupons
 * under the rule's CouponId, so a failed rule write leaves the coupons untouched. CheckUsePurview
 * reads both a rule and one coupon and returns a status code.
 */
using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 优惠券规则
    /// </summary>
    public sealed class Coupon
    {
        private Coupon() { }

        /// <summary>
        /// Data access for rules; itemDal below handles the individual coupons.
        /// </summary>
        private static readonly ICoupon dal = DataAccess.CreateCoupon();
        private static readonly ICouponItem itemDal = DataAccess.CreateCouponItem();

        /// <summary>
        /// 添加优惠券规则，成功后 CouponId 为新规则的ID
        /// </summary>
        public static bool Add(CouponInfo couponInfo)
        {
            return dal.Add(couponInfo);
        }

        /// <summary>
        /// 添加优惠券规则及同时生成的优惠券；号码重复的优惠券舍弃
        /// </summary>
        public static bool AddCouponAndItem(CouponInfo couponInfo, IList<CouponItemInfo> couponItemList)
        {
            // The rule is saved first so that its CouponId is set before AddItems stamps it onto
            // each coupon.
            if (!dal.Add(couponInfo))
            {
                return false;
            }
            AddItems(couponInfo.CouponId, couponItemList);
            return true;
        }

        /// <summary>
        /// 修改优惠券规则；给出 couponItemList 时规则的优惠券换为这些（号码重复的舍弃）
        /// </summary>
        public static bool Update(CouponInfo couponInfo, IList<CouponItemInfo> couponItemList)
        {
            if (!dal.Update(couponInfo))
            {
                return false;
            }
            // A null list keeps the existing coupons; an empty list removes them all without
            // adding any.
            if (couponItemList != null)
            {
                itemDal.DeleteByCouponId(couponInfo.CouponId);
                AddItems(couponInfo.CouponId, couponItemList);
            }
            return true;
        }

        /// <summary>
        /// 删除优惠券规则及其优惠券，ID以逗号分隔
        /// </summary>
        public static bool Delete(string couponIds)
        {
            return dal.Delete(couponIds);
        }

        /// <summary>
        /// 设置优惠券规则的状态（1 启用，0 禁用）
        /// </summary>
        public static bool SetState(int couponId, int state)
        {
            return dal.SetState(couponId, state);
        }

        /// <summary>
        /// 按ID取得优惠券规则，没有时 IsNull 为 true
        /// </summary>
        public static CouponInfo GetCouponInfoById(int couponId)
        {
            return dal.GetCouponInfoById(couponId);
        }

        /// <summary>
        /// 优惠券规则列表，新的在前
        /// </summary>
        public static IList<CouponInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            return dal.GetList(startRowIndexId, maxNumberRows);
        }

        /// <summary>
        /// 优惠券规则数
        /// </summary>
        public static int GetTotalOfCoupon()
        {
            return dal.GetTotalOfCoupon();
        }

        /// <summary>
        /// 优惠券列表（含所属规则与持有的会员）：searchType 0 全部，1 未使用，2 已使用；keyword 为号码中的文字；
        /// userId、couponId 为 0 时不限
        /// </summary>
        public static IList<CouponDetailInfo> GetAllDetailList(int startRowIndexId, int maxNumberRows, int searchType, string keyword, int userId, int couponId)
        {
            return itemDal.GetAllDetailList(startRowIndexId, maxNumberRows, searchType, keyword, userId, couponId);
        }

        /// <summary>
        /// GetAllDetailList 同样条件下的优惠券数
        /// </summary>
        public static int GetTotalOfAllDetail(int searchType, string keyword, int userId, int couponId)
        {
            return itemDal.GetTotalOfAllDetail(searchType, keyword, userId, couponId);
        }

        /// <summary>
        /// 订单（金额 orderMoney）能否使用优惠券：0 可以，1 已达使用次数，2 已过使用期，3 订单金额不足，
        /// 4 订单中没有限定模型的商品，5 订单中没有限定的商品，8 还没到使用期
        /// </summary>
        public static int CheckUsePurview(CouponInfo couponInfo, CouponItemInfo couponItemInfo, decimal orderMoney, int orderId)
        {
            // Checks run in a fixed order and the first failing one decides the code, so a coupon
            // that is both used up and expired reports 1.
            if (couponItemInfo.UseTimes >= couponInfo.LimitNum)
            {
                return 1;
            }
            // Adding a day to the end date keeps the coupon valid through the whole end day and
            // rejects it from the following midnight.
            if (couponInfo.UseEndDate.Date.AddDays(1) <= DateTime.Now)
            {
                return 2;
            }
            // The start day counts from its midnight, so a coupon is usable anywhere within its
            // first day.
            if (couponInfo.UseBeginDate.Date > DateTime.Now)
            {
                return 8;
            }
            if (orderMoney < couponInfo.OrderTotalMoney)
            {
                return 3;
            }
            // Product and model limits are checked against the stored order by orderId, not
            // against the money passed in.
            if (couponInfo.ProductLimitType == ProductLimitType.Model && !dal.OrderHasModel(orderId, couponInfo.ProductLimitContent))
            {
                return 4;
            }
            if (couponInfo.ProductLimitType == ProductLimitType.Product && !dal.OrderHasProduct(orderId, couponInfo.ProductLimitContent))
            {
                return 5;
            }
            // Zero means every check passed.
            return 0;
        }

        /// <summary>
        /// 把优惠券添加到规则 couponId 下，号码重复的舍弃
        /// </summary>
        private static void AddItems(int couponId, IList<CouponItemInfo> couponItemList)
        {
            // Each coupon object is modified in place to carry the rule ID before being written.
            foreach (CouponItemInfo couponItem in couponItemList)
            {
                couponItem.CouponId = couponId;
                itemDal.Add(couponItem);
            }
        }
    }
}
