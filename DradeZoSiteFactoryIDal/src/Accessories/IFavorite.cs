using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.IDal.Accessories
{
    /// <summary>
    /// 会员收藏数据访问接口
    /// </summary>
    public interface IFavorite
    {
        /// <summary>
        /// 添加收藏
        /// </summary>
        bool Add(FavoriteInfo favoriteInfo);

        /// <summary>
        /// 删除会员对这些信息（逗号分隔的信息ID）的收藏
        /// </summary>
        bool Delete(int userId, string infoIds);

        /// <summary>
        /// 会员的收藏数
        /// </summary>
        int GetUserFavoiteCount(int userId);

        /// <summary>
        /// 会员收藏的信息，新收藏的在前
        /// </summary>
        IList<CommonModelInfo> GetFavoriteList(int userId);
    }
}
