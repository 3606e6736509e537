/*
 * Records what administrators do to orders and, under each action, which order fields changed.
 * AddOrderHistory stores one action with a new id and keeps that id in the static OrderHistoryID.
 * CompareAndInsertModifyItem then files each changed field under that id, so it has to run after
 * the AddOrderHistory call for the same action. All callers share OrderHistoryID, so it names
 * whichever action was added last. The list, item and cleanup methods pass their arguments to the
 * data layer unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 订单操作历史
    /// </summary>
    public sealed class OrderHistory
    {
        private OrderHistory() { }

        private static readonly IOrderHistory dal = DataAccess.CreateOrderHistory();

        /// <summary>
        /// 最近一次 AddOrderHistory 添加的历史ID，修改项记在其下
        /// </summary>
        public static int OrderHistoryID { get; private set; }

        /// <summary>
        /// 当前管理员对订单 orderNum 的一次操作
        /// </summary>
        public static void AddOrderHistory(string orderNum, string actionName, string remark)
        {
            OrderHistoryInfo info = new OrderHistoryInfo();
            // The id is one more than the largest stored, e.g. 41 when the largest is 40. It is
            // computed here, before the insert, so the same number can be kept in OrderHistoryID.
            info.OrderHistoryId = dal.GetMaxID() + 1;
            info.OrderNum = orderNum;
            info.ActionName = actionName;
            info.ActionTime = DateTime.Now;
            // The IP and the name both come from PEContext.Current, so this needs a current
            // request with a logged-in administrator.
            info.UserIP = PEContext.Current.UserHostAddress;
            info.UserName = PEContext.Current.Admin.AdminName;
            info.Remark = remark;
            // Set before the insert runs, so the change items that follow attach to this id.
            OrderHistoryID = info.OrderHistoryId;
            dal.AddOrderHistory(info);
        }

        /// <summary>
        /// 比较修改前后的订单，把改变了的字段记作最近一次操作历史的修改项
        /// </summary>
        public static void CompareAndInsertModifyItem(OrderInfo oldOrderInfo, OrderInfo newOrderInfo)
        {
            // Every public property of OrderInfo is visited, and read-only ones are skipped by the
            // next check.
            foreach (PropertyInfo property in typeof(OrderInfo).GetProperties())
            {
                if (!property.CanWrite)
                {
                    continue;
                }
                // Values are compared as text. A null becomes an empty string, so null and ""
                // count as equal, while decimals 5.0 and 5.00 count as changed because their text
                // differs.
                string oldValue = Convert.ToString(property.GetValue(oldOrderInfo, null));
                string newValue = Convert.ToString(property.GetValue(newOrderInfo, null));
                if (oldValue != newValue)
                {
                    OrderHistoryItemInfo item = new OrderHistoryItemInfo();
                    // Items go under the last action added, not under an id passed in.
                    item.OrderHistoryId = OrderHistoryID;
                    item.FieldName = property.Name;
                    item.OldValue = oldValue;
                    item.NewValue = newValue;
                    dal.InsertModifyItem(item);
                }
            }
        }

        /// <summary>
        /// 把修改项记入操作历史
        /// </summary>
        public static void InsertModifyItem(IList<OrderHistoryItemInfo> items)
        {
            foreach (OrderHistoryItemInfo item in items)
            {
                dal.InsertModifyItem(item);
            }
        }

        /// <summary>
        /// 订单的操作历史，新的在前
        /// </summary>
        public static DataSet SelectHistoryByOrderNum(string orderNum)
        {
            return dal.SelectHistoryByOrderNum(orderNum);
        }

        /// <summary>
        /// 操作历史的修改项
        /// </summary>
        public static DataTable GetItemList(int historyId)
        {
            return dal.getItemList(historyId);
        }

        /// <summary>
        /// 删除订单已不存在的操作历史
        /// </summary>
        public static int DeleteNoOrderNum()
        {
            return dal.DeleteNoOrderNum();
        }
    }
}
