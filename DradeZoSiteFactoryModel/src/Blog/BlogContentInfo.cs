/*
 * Holds one blog post as get/set properties, with an IsNull flag that the bool constructor sets to
 * mark a missing record and that no setter can change afterwards. A post belongs to a blog through
 * BlogID and carries two category keys, title, body, tags, several integer state codes, hit
 * counters and timestamps. BlogContensDetailInfo inherits every member here and adds the blog name
 * and the owner's user name.
 */
using System;

namespace DradeZo.SiteFactory.Model.Blog
{
    /// <summary>
    /// 博文（PE_BG_Log）
    /// </summary>
    public class BlogContentInfo
    {
        /// <summary>
        /// 初始化 BlogContentInfo 类的新实例。
        /// </summary>
        public BlogContentInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public BlogContentInfo(bool isNull)
        {
            // Nothing else is initialised here, so an instance built this way has zero IDs and
            // null strings.
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// Read-only; an instance made with the parameterless constructor always reports false.
        /// </summary>
        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        /// <summary>
        /// The key that BlogCommentInfo.LogID refers back to.
        /// </summary>
        private int m_LogID;
        /// <summary>
        /// LogID
        /// </summary>
        public int LogID
        {
            get { return m_LogID; }
            set { m_LogID = value; }
        }

        private int m_BlogID;
        /// <summary>
        /// BlogID
        /// </summary>
        public int BlogID
        {
            get { return m_BlogID; }
            set { m_BlogID = value; }
        }

        private int m_CategoryID;
        /// <summary>
        /// CategoryID
        /// </summary>
        public int CategoryID
        {
            get { return m_CategoryID; }
            set { m_CategoryID = value; }
        }

        /// <summary>
        /// An independent integer held alongside CategoryID. Nothing here requires either key to be
        /// set, and both start at 0.
        /// </summary>
        private int m_UserCategoryID;
        /// <summary>
        /// UserCategoryID
        /// </summary>
        public int UserCategoryID
        {
            get { return m_UserCategoryID; }
            set { m_UserCategoryID = value; }
        }

        private string m_Title;
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        private string m_Content;
        /// <summary>
        /// 内容
        /// </summary>
        public string Content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        /// <summary>
        /// A single string. This class does not split it or decide how several tags are separated.
        /// </summary>
        private string m_Tags;
        /// <summary>
        /// 标签
        /// </summary>
        public string Tags
        {
            get { return m_Tags; }
            set { m_Tags = value; }
        }

        /// <summary>
        /// State, IndexState and ClassState are plain integers with no range checks, and all of
        /// them start at 0.
        /// </summary>
        private int m_State;
        /// <summary>
        /// State
        /// </summary>
        public int State
        {
            get { return m_State; }
            set { m_State = value; }
        }

        /// <summary>
        /// A new instance starts with this set to false.
        /// </summary>
        private bool m_IsComment;
        /// <summary>
        /// IsComment
        /// </summary>
        public bool IsComment
        {
            get { return m_IsComment; }
            set { m_IsComment = value; }
        }

        private int m_IndexState;
        /// <summary>
        /// IndexState
        /// </summary>
        public int IndexState
        {
            get { return m_IndexState; }
            set { m_IndexState = value; }
        }

        private int m_ClassState;
        /// <summary>
        /// ClassState
        /// </summary>
        public int ClassState
        {
            get { return m_ClassState; }
            set { m_ClassState = value; }
        }

        /// <summary>
        /// Hits and the day, week and month counters below are independent fields. Setting Hits
        /// does not change DayHits, WeekHits or MonthHits.
        /// </summary>
        private int m_Hits;
        /// <summary>
        /// 点击数
        /// </summary>
        public int Hits
        {
            get { return m_Hits; }
            set { m_Hits = value; }
        }

        /// <summary>
        /// Nullable here, unlike the non-nullable CreateTime on BlogInfo and BlogCommentInfo, so a
        /// post can carry no creation time.
        /// </summary>
        private DateTime? m_CreateTime;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime
        {
            get { return m_CreateTime; }
            set { m_CreateTime = value; }
        }

        private DateTime? m_UpdateTime;
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? UpdateTime
        {
            get { return m_UpdateTime; }
            set { m_UpdateTime = value; }
        }

        private int m_MonthHits;
        /// <summary>
        /// MonthHits
        /// </summary>
        public int MonthHits
        {
            get { return m_MonthHits; }
            set { m_MonthHits = value; }
        }

        private int m_DayHits;
        /// <summary>
        /// DayHits
        /// </summary>
        public int DayHits
        {
            get { return m_DayHits; }
            set { m_DayHits = value; }
        }

        private int m_WeekHits;
        /// <summary>
        /// WeekHits
        /// </summary>
        public int WeekHits
        {
            get { return m_WeekHits; }
            set { m_WeekHits = value; }
        }

        private int m_EliteLevel;
        /// <summary>
        /// EliteLevel
        /// </summary>
        public int EliteLevel
        {
            get { return m_EliteLevel; }
            set { m_EliteLevel = value; }
        }

        /// <summary>
        /// Nullable, so it can hold null when no last-hit time is stored.
        /// </summary>
        private DateTime? m_LastHitTime;
        /// <summary>
        /// LastHitTime
        /// </summary>
        public DateTime? LastHitTime
        {
            get { return m_LastHitTime; }
            set { m_LastHitTime = value; }
        }

        /// <summary>
        /// Kept as the string given; this class does no checking of the value.
        /// </summary>
        private string m_TitlePicUrl;
        /// <summary>
        /// TitlePicUrl
        /// </summary>
        public string TitlePicUrl
        {
            get { return m_TitlePicUrl; }
            set { m_TitlePicUrl = value; }
        }

        #endregion
    }
}
