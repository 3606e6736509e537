/*
 * Exposes static badge operations that each forward to one IHonor instance created when the class
 * is first used. The one rule added here is on deletion: Delete checks the id string with
 * DataValidator.IsValidId before touching the store. DeleteByHonorTypeId chains two calls: it asks
 * the store for the ids of the badges under a badge type as one string, then passes that string
 * through the same validated Delete. An id string that fails validation therefore deletes nothing
 * and yields false.
 */
using System;
using System.Collections.Generic;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.IDal.QA;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Model.QA;

namespace DradeZo.SiteFactory.Bll.QA
{
    /// <summary>
    /// 问答徽章
    /// </summary>
    public sealed class Honor
    {
        /// <summary>
        /// Static and readonly, so one IHonor instance from DataAccess.CreateHonor serves every
        /// badge call in the process.
        /// </summary>
        private static readonly IHonor dal = DataAccess.CreateHonor();
        /// <summary>
        /// The private constructor means outside code cannot create an instance.
        /// </summary>
        private Honor() { }

        /// <summary>
        /// 最大字段id
        /// </summary>
        public int GetMaxId()
        {
            return dal.GetMaxId();
        }
        /// <summary>
        /// 通过honor_type的id判断是否存在相关
        /// </summary>
        public static bool Exist(int honorTypeId)
        {
            return dal.Exist(honorTypeId);
        }
        /// <summary>
        /// 添加
        /// </summary>
        public static bool Add(HonorInfo honorInfo)
        {
            return dal.Add(honorInfo);
        }
        /// <summary>
        /// 更新
        /// </summary>
        public static bool Update(HonorInfo honorInfo)
        {
            return dal.Update(honorInfo);
        }

        public static bool UpdateHonor(int HonorID, int Type, string Grade, string Honor, int MinPoint, int MaxPoint)
        {
            return dal.UpdateHonor(HonorID, Type, Grade, Honor, MinPoint, MaxPoint);
        }

        /// <summary>
        /// 通过ID删除记录
        /// </summary>
        public static bool Delete(string id)
        {
            // The && short-circuits: when the id string fails IsValidId, the store is never called
            // and false is returned.
            return DataValidator.IsValidId(id) && dal.Delete(id);
        }

        /// <summary>
        /// 通过HonorTypeId删除记录
        /// </summary>
        public static bool DeleteByHonorTypeId(string id)
        {
            // The store returns the badge ids under this type as one string, which goes unchanged
            // to Delete; Delete's validation decides whether anything is removed.
            string arrayId = GetHonorId(id);
            return Delete(arrayId);
        }

        /// <summary>
        /// 得到当前honor_type下的honor记录
        /// </summary>
        public static string GetHonorId(string honorTypeId)
        {
            return dal.GetHonorId(honorTypeId);
        }

        /// <summary>
        /// 得到徽章信息
        /// </summary>
        public static HonorInfo GetHonorById(int id)
        {
            return dal.GetHonorById(id);
        }

        /// <summary>
        /// 徽章列表
        /// </summary>
        public static IList<HonorInfo> GetList(int startRowIndexId, int maxNumberRows,int honorTypeId)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, honorTypeId);
        }


        /// <summary>
        /// 得到徽章总记录
        /// </summary>
        public static int GetTotalOfHonor(string searchType)
        {
            return dal.GetTotalOfHonor();
        }

        /// <summary>
        /// 通过HonorTypeId得到最高分值
        /// </summary>
        public static int GetMaxPointByHonorTypeId(int honorTypeId)
        {
            return dal.GetMaxPointByHonorTypeId(honorTypeId);
        }

        /// <summary>
        /// 验证徽章是否有包含
        /// </summary>
        public static bool CheckIsIncluded(int honorId, int honorTypeId, int minPoint, int maxPoint)
        {
            return dal.CheckIsIncluded(honorId,honorTypeId, minPoint, maxPoint);
        }
    }
}
