using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 商品关联数据访问接口
    /// </summary>
    public interface ICorrelativeItem
    {
        /// <summary>
        /// 添加商品关联
        /// </summary>
        bool AddCorrelativeItem(CorrelativeItemInfo correlative);

        /// <summary>
        /// 商品的关联
        /// </summary>
        IList<CorrelativeItemInfo> GetCorrelativeItem(int generalId);

        /// <summary>
        /// 删除商品的一项关联
        /// </summary>
        bool DeleteCorrelativeItem(int generalId, int CorrelativeGenerallId);

        /// <summary>
        /// 删除商品的所有关联
        /// </summary>
        bool DeleteCorrelativeItems(int generalId);

        /// <summary>
        /// 按商品与关联商品取得关联，没有时为 null
        /// </summary>
        CorrelativeItemInfo GetCorrelative(int generalId, int CorrelativeGenerallId);
    }
}
