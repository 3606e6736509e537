/*
 * Holds one comment on a blog post as a property bag, plus an IsNull flag that marks an instance
 * standing in for a missing record. Only the bool constructor can set that flag; the parameterless
 * constructor leaves it false. Every other property is a plain field with get and set.
 */
using System;

namespace DradeZo.SiteFactory.Model.Blog
{
    /// <summary>
    /// 博文评论（PE_BG_Comment）
    /// </summary>
    public class BlogCommentInfo
    {
        /// <summary>
        /// 初始化 BlogCommentInfo 类的新实例。
        /// </summary>
        public BlogCommentInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public BlogCommentInfo(bool isNull)
        {
            // Only the flag is set here; the other fields keep their defaults (0, null,
            // DateTime.MinValue). Callers should check IsNull before reading them.
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// Has no setter, so the flag is fixed at construction.
        /// </summary>
        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_CommentID;
        /// <summary>
        /// CommentID
        /// </summary>
        public int CommentID
        {
            get { return m_CommentID; }
            set { m_CommentID = value; }
        }

        /// <summary>
        /// Refers to the post by its LogID, the same key that BlogContentInfo carries.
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

        private string m_UserName;
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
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

        private string m_IP;
        /// <summary>
        /// IP地址
        /// </summary>
        public string IP
        {
            get { return m_IP; }
            set { m_IP = value; }
        }

        private DateTime m_CreateTime;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return m_CreateTime; }
            set { m_CreateTime = value; }
        }

        /// <summary>
        /// Nullable, unlike CreateTime. A comment with no update time holds null here, while an
        /// unset CreateTime reads as DateTime.MinValue.
        /// </summary>
        private DateTime? m_UpdateTime;
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? UpdateTime
        {
            get { return m_UpdateTime; }
            set { m_UpdateTime = value; }
        }

        /// <summary>
        /// A plain integer with no range check; it starts at 0.
        /// </summary>
        private int m_Status;
        /// <summary>
        /// 状态
        /// </summary>
        public int Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        private string m_Nickname;
        /// <summary>
        /// Nickname
        /// </summary>
        public string Nickname
        {
            get { return m_Nickname; }
            set { m_Nickname = value; }
        }

        #endregion
    }
}
