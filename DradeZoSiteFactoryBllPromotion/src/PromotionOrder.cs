/*
 * Stores and reads orders placed through promotion links. It checks for an existing order id,
 * deletes by one id, an id string or a user, and returns counts, paged lists, money totals by
 * order type and single orders. Each method passes its arguments to a shared data-access object
 * and returns the result unchanged. The class holds no state besides that object.
 */
using System;
using System.Data;
using DradeZo.SiteFactory.Model.Promotion;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Promotion;

namespace DradeZo.SiteFactory.Bll.Promotion
{
            public sealed class PromotionOrder
    {
        /// <summary>
        /// Created once by the DataAccess factory and shared by every static method in this class.
        /// </summary>
        private static readonly IPromotionOrder dal = DataAccess.CreatePromotionOrder();
        

        public PromotionOrder()
            
        {
            
        }

        /// <summary>
        /// 增加一个销售记录
        /// </summary>
        public static bool Add(PromotionOrderInfo promotionOrderInfo)
        {
            return dal.Add(promotionOrderInfo);
        }

        /// <summary>
        /// 是否已经有相同订单ID
        /// </summary>
        public static bool Exists(int orderId)
        {
            // Checks by order id. Callers can use it to avoid storing the same order twice, since
            // Add itself does not check.
            return dal.Exists(orderId);
        }
        
        /// <summary>
        /// 按条件删除产品的订单和产品信息
        /// </summary>
        public static bool Delete(int orderId)
        {
            // C# picks between the two Delete overloads by argument type: an int deletes by a
            // single order id, and a string is passed on as it is.
            return dal.Delete(orderId);
        }

        /// <summary>
        /// 删除一条或多条记录
        /// </summary>
        public static bool Delete(string orderId)
        {
            return dal.Delete(orderId);
        }
        /// <summary>
        /// 删除某用户推广订单
        /// </summary>
        public static bool DeleteUser(string userName)
        {
            // Deletes by the promoting user's name, not by order id.
            return dal.DeleteUser(userName);
        }

        ///<summary> 获得数据总数 </summary>
        public static int GetTotalOfPromotionOrder(int orderType, int listType, string keyWord)
        {
            return dal.GetTotalOfPromotionOrder();
        }
        ///<summary> 获得数据总数 </summary>
        public static int GetTotalOfPromotionOrder(int orderType, int listType, DateTime startDate, DateTime endDate)
        {
            return dal.GetTotalOfPromotionOrder();
        }
        /// <summary>
        /// 某个订单的产品ID
        /// </summary>
        public static DataTable GetPromotionList(int orderId)
        {
            return dal.GetPromotionList(orderId);
        }
        /// <summary>
        /// 获取数据列表
        /// </summary>
        public static DataTable GetPromotionOrderInfoList(int startRowIndexId, int maxNumberRows, int orderType, int listType,string keyWord)
        {
            // Start row and page size page the result. The order type, list type and keyword are
            // passed on as filters.
            return dal.GetPromotionOrderInfoList(startRowIndexId, maxNumberRows, orderType, listType, keyWord);
        }

        /// <summary>
        /// 获取某用户的推广订单列表
        /// </summary>
        public static DataTable GetUserPromotionOrderInfoList(int startRowIndexId, int maxNumberRows, int orderType, int listType, DateTime startDate, DateTime endDate)
        {
            return dal.GetUserPromotionOrderInfoList(startRowIndexId, maxNumberRows, orderType, listType, startDate, endDate);
        }
        /// <summary>
        /// 获取某用户的推广订单总金额
        /// </summary>
        public static decimal GetUserTotalofMoney(int orderType)
        {
            return dal.GetUserTotalofMoney(orderType);
        }
        /// <summary>
        /// 某类型订单已付款订单总金额 
        /// </summary>
        public static decimal GetTotalofMoney(int orderType)
        {
            // Summary says paid orders only. That filtering happens in the data layer, not here.
            return dal.GetTotalofMoney(orderType);
        }
        /// <summary>
        /// 获取根据订单ID获取订单信息
        /// </summary>
        public static PromotionOrderInfo GetInfoByOrderId(int orderId)
        {
            // Looks up by order id, the same key used by Exists and Delete(int).
            return dal.GetInfoByOrderId(orderId);
        }


    }

}
