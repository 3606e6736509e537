/*
 * Static business layer for order messages and their replies, built on one shared data-access
 * object. Add, update, delete and lookup by id pass straight to it. The list and count methods
 * turn a tab number into a nullable replied flag before querying, and the count reads the total
 * from a one-row query.
 */
using System.Collections.Generic;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 订单留言与回复
    /// </summary>
    public sealed class OrderFeedback
    {
        /// <summary>
        /// The private constructor blocks instantiation, so every member is used statically.
        /// </summary>
        private OrderFeedback() { }

        private static readonly IOrderFeedback dal = DataAccess.CreateOrderFeedback();

        /// <summary>
        /// 添加留言
        /// </summary>
        public static bool Add(OrderFeedbackInfo orderFeedbackInfo)
        {
            return dal.Add(orderFeedbackInfo);
        }

        /// <summary>
        /// 修改留言（回复）
        /// </summary>
        public static bool Update(OrderFeedbackInfo orderFeedbackInfo)
        {
            return dal.Update(orderFeedbackInfo);
        }

        /// <summary>
        /// 删除留言
        /// </summary>
        public static bool Delete(string id)
        {
            // The string id is converted with CLng before the delete.
            return dal.Delete(DataConverter.CLng(id));
        }

        /// <summary>
        /// 按ID取得留言，没有时 IsNull 为 true
        /// </summary>
        public static OrderFeedbackInfo GetOrderFeedbackById(int id)
        {
            return dal.GetOrderFeedbackById(id);
        }

        /// <summary>
        /// 留言列表：type 为列表的书签（1 未回复，2 已回复，其余为全部）
        /// </summary>
        public static IList<OrderFeedbackDetailInfo> GetList(int startRowIndexId, int maxNumberRows, int type)
        {
            int total;
            return dal.GetList(startRowIndexId, maxNumberRows, ToReplied(type), out total);
        }

        /// <summary>
        /// 符合 GetList 条件的留言数
        /// </summary>
        public static int GetTotalOfOrderFeedback(int type)
        {
            int total;
            // Requesting one row is enough, because only the total is used.
            dal.GetList(0, 1, ToReplied(type), out total);
            return total;
        }

        private static bool? ToReplied(int type)
        {
            // Tab 1 maps to false (unreplied), tab 2 to true (replied), and any other value to
            // null, which applies no replied filter.
            return type == 1 ? false : (type == 2 ? (bool?)true : null);
        }
    }
}
