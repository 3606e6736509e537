using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 优惠券数据访问接口
    /// </summary>
    public interface ICouponItem
    {
        /// <summary>
        /// 添加优惠券；号码已存在时不添加并返回 false
        /// </summary>
        bool Add(CouponItemInfo couponItemInfo);

        /// <summary>
        /// 删除优惠券规则的全部优惠券
        /// </summary>
        bool DeleteByCouponId(int couponId);

        /// <summary>
        /// 按号码取得优惠券，没有时 IsNull 为 true
        /// </summary>
        CouponItemInfo GetCouponItem(string couponNum);

        /// <summary>
        /// 按号码取得指定会员的优惠券，没有时 IsNull 为 true
        /// </summary>
        CouponItemInfo GetCouponItemInfo(string couponNum, int userId);

        /// <summary>
        /// 会员 userId 的（或未指定会员的）优惠券的使用次数加 num（可为负，不低于 0）
        /// </summary>
        bool AddUseTimes(string couponNum, int userId, int num);

        /// <summary>
        /// 优惠券列表（含所属规则与持有的会员）：searchType 0 全部，1 未使用，2 已使用；keyword 为号码中的文字；
        /// userId、couponId 为 0 时不限
        /// </summary>
        IList<CouponDetailInfo> GetAllDetailList(int startRowIndexId, int maxNumberRows, int searchType, string keyword, int userId, int couponId);

        /// <summary>
        /// GetAllDetailList 同样条件下的优惠券数
        /// </summary>
        int GetTotalOfAllDetail(int searchType, string keyword, int userId, int couponId);
    }
}
