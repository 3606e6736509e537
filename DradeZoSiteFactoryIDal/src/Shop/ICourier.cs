using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 快递公司数据访问接口
    /// </summary>
    public interface ICourier
    {
        /// <summary>
        /// 添加快递公司
        /// </summary>
        bool Add(CourierInfo courierInfo);

        /// <summary>
        /// 修改快递公司
        /// </summary>
        bool Update(CourierInfo courierInfo);

        /// <summary>
        /// 删除快递公司
        /// </summary>
        bool Delete(int courierId);

        /// <summary>
        /// 按ID取得快递公司，没有时 IsNull 为 true
        /// </summary>
        CourierInfo GetCourier(int courierId);

        /// <summary>
        /// 所有快递公司，按排序
        /// </summary>
        IList<CourierInfo> GetCourierList();

        /// <summary>
        /// 启用的快递公司，按排序
        /// </summary>
        IList<CourierInfo> GetEnableCourierList();

        /// <summary>
        /// 是否已有发货记录用了此快递公司
        /// </summary>
        bool CourierIdExists(int courierId);
    }
}
