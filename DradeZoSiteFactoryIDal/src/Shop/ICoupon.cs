using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 优惠券规则数据访问接口
    /// </summary>
    public interface ICoupon
    {
        /// <summary>
        /// 添加优惠券规则，成功后 CouponId 为新规则的ID
        /// </summary>
        bool Add(CouponInfo couponInfo);

        /// <summary>
        /// 修改优惠券规则
        /// </summary>
        bool Update(CouponInfo couponInfo);

        /// <summary>
        /// 删除优惠券规则及其优惠券，ID以逗号分隔
        /// </summary>
        bool Delete(string couponIds);

        /// <summary>
        /// 设置优惠券规则的状态（1 启用，0 禁用）
        /// </summary>
        bool SetState(int couponId, int state);

        /// <summary>
        /// 按ID取得优惠券规则，没有时 IsNull 为 true
        /// </summary>
        CouponInfo GetCouponInfoById(int couponId);

        /// <summary>
        /// 优惠券规则列表，新的在前
        /// </summary>
        IList<CouponInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 优惠券规则数
        /// </summary>
        int GetTotalOfCoupon();

        /// <summary>
        /// 订单中是否有 productIds（以逗号分隔）中的商品
        /// </summary>
        bool OrderHasProduct(int orderId, string productIds);

        /// <summary>
        /// 订单中是否有 modelIds（以逗号分隔）中的模型的商品
        /// </summary>
        bool OrderHasModel(int orderId, string modelIds);
    }
}
