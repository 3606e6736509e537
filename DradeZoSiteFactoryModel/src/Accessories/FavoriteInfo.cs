/*
 * Data holder linking a member (UserId) to a piece of content they saved (InfoId), with the time
 * it was saved; the properties only store values.
 */
using System;

namespace DradeZo.SiteFactory.Model.Accessories
{
    /// <summary>
    /// 会员的收藏（PE_Favorite）
    /// </summary>
    public class FavoriteInfo
    {
        /// <summary>
        /// 初始化 FavoriteInfo 类的新实例。
        /// </summary>
        public FavoriteInfo()
        {
        }

        #region 属性

        private int m_FavoriteId;
        /// <summary>
        /// 收藏ID
        /// </summary>
        public int FavoriteId
        {
            get { return m_FavoriteId; }
            set { m_FavoriteId = value; }
        }

        private int m_UserId;
        /// <summary>
        /// 会员ID
        /// </summary>
        public int UserId
        {
            get { return m_UserId; }
            set { m_UserId = value; }
        }

        /// <summary>
        /// Nothing here prevents the same UserId and InfoId pair from appearing in two favorites.
        /// </summary>
        private int m_InfoId;
        /// <summary>
        /// 收藏的信息ID
        /// </summary>
        public int InfoId
        {
            get { return m_InfoId; }
            set { m_InfoId = value; }
        }

        /// <summary>
        /// Not nullable: when unset it reads as DateTime.MinValue.
        /// </summary>
        private DateTime m_FavoriteTime;
        /// <summary>
        /// 收藏时间
        /// </summary>
        public DateTime FavoriteTime
        {
            get { return m_FavoriteTime; }
            set { m_FavoriteTime = value; }
        }

        #endregion
    }
}
