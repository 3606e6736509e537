/*
 * Stores and reads the products offered for promotion: add, update, existence check by product id,
 * delete, a count and paged lists. Each method hands its arguments to one data-access object
 * created by the DataAccess factory and returns its answer as it is, so this class has no rules of
 * its own.
 */
using System;
using System.Data;
using DradeZo.SiteFactory.Model.Promotion;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Promotion;

namespace DradeZo.SiteFactory.Bll.Promotion
{
        public sealed class Promotion
    {
        /// <summary>
        /// Created once per type by the factory and shared by all calls, static and instance.
        /// </summary>
        private static readonly IPromotion dal = DataAccess.CreatePromotion();


        /// <summary>
        /// Needed only for GetUserPromotionInfoList, the one instance method here.
        /// </summary>
        public Promotion()
        {

        }

        /// <summary>
        /// 增加一个销售记录
        /// </summary>
        public static bool Add(PromotionInfo promotionInfo)
        {
            return dal.Add(promotionInfo);
        }

        /// <summary>
        /// 更新一个销售记录
        /// </summary>
        public static bool Update(PromotionInfo promotionInfo)
        {
            return dal.Update(promotionInfo);
        }
         /// <summary>
        /// 判断是否已经存在该推广产品
        /// </summary>
        public static bool Exists(Int32 productId)
         {
            // Looks up by product id, not by the promotion record's own id.
            return dal.Exists(productId);
        }

        /// <summary> 删除一条记录 </summary>
        public static bool Delete(string id)
        {
            return dal.Delete(id);
        }
       
       ///<summary> 获得数据总数 </summary>
        public static int GetTotalOfPromotion(int listType,string keyWord)
        {
            return dal.GetTotalOfPromotion();
        }
        /// <summary>
        /// 获取推广产品列表
        /// </summary>
        public static DataTable GetPromotionInfoList(int startRowIndexId, int maxNumberRows, int listType, string keyWord)
        {
            return dal.GetPromotionInfoList(startRowIndexId, maxNumberRows, listType, keyWord);
        }
        /// <summary>
        /// 获取推广产品列表
        /// </summary>
        public DataTable GetUserPromotionInfoList(int startRowIndexId, int maxNumberRows, int listType, string keyWord)
        {
            // Instance method. It takes the same arguments as the static GetPromotionInfoList but
            // calls a different data-layer query.
            return dal.GetUserPromotionInfoList(startRowIndexId,maxNumberRows,listType,keyWord);
        }
        /// <summary>
        /// 得到一个推广产品实体类
        /// </summary>
        public static PromotionInfo GetPromotionInfoById(int id)
        {
            return dal.GetPromotionInfoById(id);
        }

    }

}
