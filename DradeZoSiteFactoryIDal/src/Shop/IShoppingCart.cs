using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 购物车记录（PE_ShoppingCarts）数据访问接口
    /// </summary>
    public interface IShoppingCart
    {
        /// <summary>
        /// 购物车列表：searchType 为 4 时取 keyword 所指购物车的商品记录，否则每个购物车一行（最近更新的在前）
        /// </summary>
        IList<ShoppingCartInfo> GetList(int startRowIndex, int maximumRows, int searchType, string keyword);

        /// <summary>
        /// 删除更新时间早于 time 的购物车记录，返回删除的条数
        /// </summary>
        int Delete(DateTime time);
    }
}
