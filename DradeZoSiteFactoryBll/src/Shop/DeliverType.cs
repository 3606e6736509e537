/*
 * Static front for delivery methods: each member forwards to one shared data-access object, so the
 * default handling, cascading deletes and ordering named in the member summaries happen in that
 * layer. GetDeliverTypeById is also what DeliverCharge.GetDeliverCharge uses to load charge rules.
 */
using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 送货方式
    /// </summary>
    public sealed class DeliverType
    {
        /// <summary>
        /// Keeps callers from creating instances.
        /// </summary>
        private DeliverType() { }

        /// <summary>
        /// Created once on first use and shared across calls.
        /// </summary>
        private static readonly IDeliverType dal = DataAccess.CreateDeliverType();

        /// <summary>
        /// 添加送货方式（ID 由调用者给出）；设为默认时取消其他送货方式的默认
        /// </summary>
        public static bool Add(DeliverTypeInfo deliverTypeInfo)
        {
            return dal.Add(deliverTypeInfo);
        }

        /// <summary>
        /// 修改送货方式；设为默认时取消其他送货方式的默认
        /// </summary>
        public static bool Update(DeliverTypeInfo deliverTypeInfo)
        {
            return dal.Update(deliverTypeInfo);
        }

        /// <summary>
        /// 删除送货方式及其运费设置
        /// </summary>
        public static bool Delete(int typeId)
        {
            return dal.Delete(typeId);
        }

        /// <summary>
        /// 按ID取得送货方式，没有时 IsNull 为 true
        /// </summary>
        public static DeliverTypeInfo GetDeliverTypeById(int typeId)
        {
            return dal.GetDeliverTypeById(typeId);
        }

        /// <summary>
        /// 最大的送货方式ID
        /// </summary>
        public static int GetMaxTypeId()
        {
            // Add takes the ID from the caller, and this maximum gives a starting point for
            // choosing one.
            return dal.GetMaxTypeId();
        }

        /// <summary>
        /// 所有送货方式，按排序
        /// </summary>
        public static IList<DeliverTypeInfo> GetList()
        {
            return dal.GetList();
        }

        /// <summary>
        /// 启用的送货方式，按排序
        /// </summary>
        public static IList<DeliverTypeInfo> GetEnableDeliverTypeList()
        {
            return dal.GetEnableDeliverTypeList();
        }
    }
}
