/*
 * Static pass-through to the data layer for links between products: each method hands its
 * arguments to one data-access object and returns its result unchanged.
 */
using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 商品关联
    /// </summary>
    public sealed class CorrelativeItem
    {
        /// <summary>
        /// A private constructor keeps the class static-only.
        /// </summary>
        private CorrelativeItem() { }

        /// <summary>
        /// Created once when the class is first used and shared by all calls.
        /// </summary>
        private static readonly ICorrelativeItem dal = DataAccess.CreateCorrelativeItem();

        /// <summary>
        /// 添加商品关联
        /// </summary>
        public static bool AddCorrelativeItem(CorrelativeItemInfo correlative)
        {
            return dal.AddCorrelativeItem(correlative);
        }

        /// <summary>
        /// 商品的关联
        /// </summary>
        public static IList<CorrelativeItemInfo> GetCorrelativeItem(int generalId)
        {
            return dal.GetCorrelativeItem(generalId);
        }

        /// <summary>
        /// 删除商品的一项关联
        /// </summary>
        public static bool DeleteCorrelativeItem(int generalId, int CorrelativeGenerallId)
        {
            // Removes only the single link from generalId to CorrelativeGenerallId, while
            // DeleteCorrelativeItems clears every link of generalId.
            return dal.DeleteCorrelativeItem(generalId, CorrelativeGenerallId);
        }

        /// <summary>
        /// 删除商品的所有关联
        /// </summary>
        public static bool DeleteCorrelativeItems(int generalId)
        {
            return dal.DeleteCorrelativeItems(generalId);
        }

        /// <summary>
        /// 按商品与关联商品取得关联，没有时为 null
        /// </summary>
        public static CorrelativeItemInfo GetCorrelative(int generalId, int CorrelativeGenerallId)
        {
            return dal.GetCorrelative(generalId, CorrelativeGenerallId);
        }
    }
}
