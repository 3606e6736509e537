using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.SqlServerDal.Contents;

namespace DradeZo.SiteFactory.SqlServerDal.Accessories
{
    /// <summary>
    /// 会员的收藏（PE_Favorite）的数据访问
    /// </summary>
    public class Favorite : IFavorite
    {
        #region IFavorite 成员

        /// <summary>
        /// 添加收藏
        /// </summary>
        public bool Add(FavoriteInfo favoriteInfo)
        {
            Parameters parms = new Parameters("@UserID", DbType.Int32, favoriteInfo.UserId);
            parms.AddInParameter("@InfoID", DbType.Int32, favoriteInfo.InfoId);
            parms.AddInParameter("@FavoriteTime", DbType.DateTime, favoriteInfo.FavoriteTime == DateTime.MinValue ? DateTime.Now : favoriteInfo.FavoriteTime);
            return DBHelper.ExecuteSql("INSERT INTO PE_Favorite (UserID, InfoID, FavoriteTime) VALUES (@UserID, @InfoID, @FavoriteTime)", parms);
        }

        /// <summary>
        /// 删除会员对这些信息（逗号分隔的信息ID）的收藏
        /// </summary>
        public bool Delete(int userId, string infoIds)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_Favorite WHERE UserID = @UserID AND InfoID IN (" + DBHelper.ToValidId(infoIds) + ")", new Parameters("@UserID", DbType.Int32, userId));
        }

        /// <summary>
        /// 会员的收藏数
        /// </summary>
        public int GetUserFavoiteCount(int userId)
        {
            return DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql("SELECT COUNT(*) FROM PE_Favorite WHERE UserID = @UserID", new Parameters("@UserID", DbType.Int32, userId)));
        }

        /// <summary>
        /// 会员收藏的信息，新收藏的在前
        /// </summary>
        public IList<CommonModelInfo> GetFavoriteList(int userId)
        {
            IList<CommonModelInfo> list = new List<CommonModelInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT m.* FROM PE_Favorite f INNER JOIN PE_CommonModel m ON f.InfoID = m.GeneralID WHERE f.UserID = @UserID ORDER BY f.FavoriteTime DESC",
                new Parameters("@UserID", DbType.Int32, userId)))
            {
                while (rdr.Read())
                {
                    list.Add(ContentManage.GetInfoFromRdr(rdr));
                }
            }
            return list;
        }

        #endregion
    }
}
