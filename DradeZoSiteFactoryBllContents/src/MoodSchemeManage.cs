/*
 * Forwards create, delete, update and query calls for mood schemes to one IMoodScheme data-access
 * object from DataAccess.CreateMoodScheme. That object is kept in a static readonly field and
 * shared by all calls. Results and errors come straight from it, and no method here checks or
 * changes data.
 */
using System.Collections.Generic;

using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.IDal.Contents;

namespace DradeZo.SiteFactory.Bll.Contents
{
    /// <summary>
    /// 心情方案管理
    /// </summary>
    public class MoodSchemeManage
    {
        #region 属性段

        /// <summary>
        /// Created once when the type is first used; if the factory throws, later uses of the class
        /// fail with a TypeInitializationException.
        /// </summary>
        private static readonly IMoodScheme Dal = DataAccess.CreateMoodScheme();

        #endregion

        #region 增

        #region Add(添加心情方案)

        /// <summary>
        /// 添加心情方案
        /// </summary>
        /// <param name="moodSchemeInfo">心情方案实体</param>
        /// <returns></returns>
        public static bool Add(MoodSchemeInfo moodSchemeInfo)
        {
            return Dal.Add(moodSchemeInfo);
        }
        #endregion

        #endregion

        #region 删

        #region Delete(根据方案Id删除方案)

        /// <summary>
        /// 根据方案Id删除方案
        /// </summary>
        /// <param name="moodId">方案Id</param>
        /// <returns></returns>
        public static bool Delete(string moodId)
        {
            // The scheme Id arrives as a string, while GetMoodSchemeByMoodId takes an int; the
            // string is forwarded unchanged.
            return Dal.Delete(moodId);
        }

        #endregion

        #endregion

        #region 改

        #region Update(更新方案)
        /// <summary>
        /// 更新方案
        /// </summary>
        /// <param name="moodSchemeInfo">方案实体</param>
        /// <returns></returns>
        public static bool Update(MoodSchemeInfo moodSchemeInfo)
        {
            return Dal.Update(moodSchemeInfo);
        }

        #endregion

        #endregion

        #region 查

        #region GetMoodSchemeByMoodId(根据心情Id获取方案)

        /// <summary>
        /// 根据心情Id获取方案
        /// </summary>
        /// <param name="moodId">心情Id</param>
        /// <returns></returns>
        public static MoodSchemeInfo GetMoodSchemeByMoodId(int moodId)
        {
            return  Dal.GetMoodSchemeByMoodId(moodId);
        }

        #endregion

        #region GetMoodSchemeList(获取方案集合)
        /// <summary>
        /// 获取方案集合
        /// </summary>
        /// <returns></returns>
        public IList<MoodSchemeInfo> GetMoodSchemeList()
        {
            // Instance method, unlike the rest; it still uses the shared static Dal, so creating
            // several instances adds no extra data-access objects.
            return Dal.GetMoodSchemeList();
        }

        #endregion

        #endregion
    }
}
