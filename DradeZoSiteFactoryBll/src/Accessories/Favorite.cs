/*
 * Adds, deletes, counts and lists a member's favorites through one shared data-access instance;
 * deletions work on a comma-separated list of info ids.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.Bll.Accessories
{
    /// <summary>
    /// 会员的收藏
    /// </summary>
    public sealed class Favorite
    {
        private Favorite() { }

        /// <summary>
        /// The data-access instance is created once at type initialization and used by every
        /// method.
        /// </summary>
        private static readonly IFavorite dal = DataAccess.CreateFavorite();

        /// <summary>
        /// 添加收藏
        /// </summary>
        public static bool Add(FavoriteInfo favoriteInfo)
        {
            return dal.Add(favoriteInfo);
        }

        /// <summary>
        /// 删除会员对某信息的收藏
        /// </summary>
        public static bool Delete(int userId, int infoId)
        {
            // A single id is sent as a string so the same list-based delete serves both overloads.
            return dal.Delete(userId, infoId.ToString());
        }

        /// <summary>
        /// 删除会员对这些信息（逗号分隔的信息ID）的收藏
        /// </summary>
        public static bool Delete(int userId, string infoIds)
        {
            return dal.Delete(userId, infoIds);
        }

        /// <summary>
        /// 会员的收藏数
        /// </summary>
        public static int GetUserFavoiteCount(int userId)
        {
            return dal.GetUserFavoiteCount(userId);
        }

        /// <summary>
        /// 会员收藏的信息，新收藏的在前
        /// </summary>
        public static IList<CommonModelInfo> GetFavoriteList(int userId)
        {
            // Results are CommonModelInfo content items, not FavoriteInfo rows.
            return dal.GetFavoriteList(userId);
        }
    }
}
