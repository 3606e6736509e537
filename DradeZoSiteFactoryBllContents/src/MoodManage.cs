/*
 * Passes add, delete, update and lookup requests for mood records straight to one IMood
 * data-access object from DataAccess.CreateMood. That object sits in a static readonly field, so
 * it is created once for the type and shared by every call. No method here checks or changes its
 * input or result, so return values and failures are those of the data layer.
 */
using System.Collections.Generic;

using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.IDal.Contents;

namespace DradeZo.SiteFactory.Bll.Contents
{
    /// <summary>
    /// 心情表管理
    /// </summary>
    public class MoodManage
    {
        #region 属性段

        /// <summary>
        /// Created when the type is first used; if the factory throws, every later use of
        /// MoodManage fails with a TypeInitializationException.
        /// </summary>
        private static readonly IMood Dal = DataAccess.CreateMood();

        #endregion

        #region 增

        #region Add(添加心情表)

        /// <summary>
        /// 添加心情表
        /// </summary>
        /// <returns></returns>
        public static bool Add(MoodInfo moodInfo)
        {
            return Dal.Add(moodInfo);
        }

        #endregion

        #endregion

        #region 删

        #region Delete(删除心情表)

        /// <summary>
        /// 删除心情表
        /// </summary>
        /// <param name="moodId">心情表Id</param>
        /// <returns></returns>
        public static bool Delete(string moodId)
        {
            // The Id arrives as a string and is forwarded without parsing, so the data layer
            // decides how it is read.
            return Dal.Delete(moodId);
        }

        #endregion

        #endregion

        #region 改

        #region Upadate(更新心情表)

        /// <summary>
        /// 更新心情表
        /// </summary>
        /// <param name="moodInfo">心情表实体</param>
        /// <returns></returns>
        public static bool Update(MoodInfo moodInfo)
        {
            return Dal.Update(moodInfo);
        }

        #endregion

        #region Update(根据信息Id修改位置和方案Id)

        /// <summary>
        /// 根据信息Id修改位置和方案Id
        /// </summary>
        /// <returns></returns>
        public static bool Update(int generalId, int position, int moodId)
        {
            // Keyed by the info Id, not by a MoodInfo; the three integers go through in the same
            // order, so swapping position and moodId at a call site still compiles.
            return Dal.Update(generalId, position, moodId);
        }

        #endregion

        #endregion

        #region 查

        #region GetMoodByGeneralId(根据信息Id获取心情)

        /// <summary>
        /// 根据信息Id获取心情
        /// </summary>
        /// <param name="generalId">信息Id</param>
        /// <returns></returns>
        public static MoodInfo GetMoodByGeneralId(int generalId)
        {
            return  Dal.GetMoodByGeneralId(generalId);
        }

        #endregion

        #region GetMoodListByMoodId(根据方案Id获取心情集合)
        /// <summary>
        /// 根据方案Id获取心情集合
        /// </summary>
        /// <param name="moodId">方案Id</param>
        /// <returns></returns>
        public IList<MoodInfo> GetMoodListByMoodId(int moodId)
        {
            // Unlike the other members this is an instance method, yet it uses the same static
            // Dal, so every instance shares one data-access object.
            return Dal.GetMoodListByMoodId(moodId);
        }
        #endregion

        #endregion
    }
}
