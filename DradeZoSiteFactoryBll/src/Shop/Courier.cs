/*
 * Thin static wrapper over the courier data layer: every method forwards to one shared data-access
 * object and returns its answer, so ordering and the IsNull flag come from that layer.
 */
using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 快递公司
    /// </summary>
    public sealed class Courier
    {
        /// <summary>
        /// Private so the class is used only through its static members.
        /// </summary>
        private Courier() { }

        /// <summary>
        /// Built once on first use of the class and shared by every call.
        /// </summary>
        private static readonly ICourier dal = DataAccess.CreateCourier();

        /// <summary>
        /// 添加快递公司
        /// </summary>
        public static bool Add(CourierInfo courierInfo)
        {
            return dal.Add(courierInfo);
        }

        /// <summary>
        /// 修改快递公司
        /// </summary>
        public static bool Update(CourierInfo courierInfo)
        {
            return dal.Update(courierInfo);
        }

        /// <summary>
        /// 删除快递公司
        /// </summary>
        public static bool Delete(int courierId)
        {
            return dal.Delete(courierId);
        }

        /// <summary>
        /// 按ID取得快递公司，没有时 IsNull 为 true
        /// </summary>
        public static CourierInfo GetCourier(int courierId)
        {
            return dal.GetCourier(courierId);
        }

        /// <summary>
        /// 所有快递公司，按排序
        /// </summary>
        public static IList<CourierInfo> GetCourierList()
        {
            return dal.GetCourierList();
        }

        /// <summary>
        /// 启用的快递公司，按排序
        /// </summary>
        public static IList<CourierInfo> GetEnableCourierList()
        {
            return dal.GetEnableCourierList();
        }

        /// <summary>
        /// 是否已有发货记录用了此快递公司
        /// </summary>
        public static bool CourierIdExists(int courierId)
        {
            return dal.CourierIdExists(courierId);
        }
    }
}
