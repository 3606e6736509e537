/*
 * Gives admins access to shopping cart records. GetList pages whole carts or the items of one
 * cart, and Delete clears records older than a cut-off chosen by a period code.
 */
using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 购物车记录：管理员查看购物车与按时间清理购物车
    /// </summary>
    public sealed class ShoppingCart
    {
        private ShoppingCart() { }

        private static readonly IShoppingCart dal = DataAccess.CreateShoppingCart();

        /// <summary>
        /// 购物车列表：searchType 为 4 时取 keyword 所指购物车的商品记录（带商品信息），否则每个购物车一行
        /// </summary>
        public static IList<ShoppingCartInfo> GetList(int startRowIndex, int maximumRows, int searchType, string keyword)
        {
            IList<ShoppingCartInfo> list = dal.GetList(startRowIndex, maximumRows, searchType, keyword);
            if (searchType == 4)
            {
                foreach (ShoppingCartInfo info in list)
                {
                    // Search type 4 rows are item records, so each one gets its product loaded
                    // from its own table; this is one lookup per row.
                    info.ProductInfomation = Product.GetProductById(info.ProductId, info.TableName);
                }
            }
            return list;
        }

        /// <summary>
        /// 删除过期的购物车记录：datePartType 0 为一天前，1 为一个星期前，2 为一个月前，3 为三个月前；返回删除的条数，类型不对时为 -1
        /// </summary>
        public static int Delete(int datePartType)
        {
            // The cut-off is counted back from the current local time; code 2 means records before
            // the same time one calendar month ago.
            DateTime now = DateTime.Now;
            switch (datePartType)
            {
                case 0: return dal.Delete(now.AddDays(-1));
                case 1: return dal.Delete(now.AddDays(-7));
                case 2: return dal.Delete(now.AddMonths(-1));
                case 3: return dal.Delete(now.AddMonths(-3));
                default: return -1;
            }
        }
    }
}
