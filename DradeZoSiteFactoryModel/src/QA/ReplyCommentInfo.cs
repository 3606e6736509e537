/*
 * Holds one comment attached to a Q&A reply, linked to it by ReplyID. It carries the commenter,
 * text, IP, creation and update times and a status, each in its own private field behind a get/set
 * pair. The read-only IsNull flag is set only through the bool constructor, to mark a record that
 * does not exist.
 */
using System;

namespace DradeZo.SiteFactory.Model.QA
{
    /// <summary>
    /// 回复的点评（PE_QA_Comment）
    /// </summary>
    public class ReplyCommentInfo
    {
        /// <summary>
        /// 初始化 ReplyCommentInfo 类的新实例。
        /// </summary>
        public ReplyCommentInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ReplyCommentInfo(bool isNull)
        {
            m_IsNull = isNull;
        }

        #region 属性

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
        /// ReplyID is a bare int with no object reference, so a comment can be built before, or
        /// without, loading the reply it belongs to.
        /// </summary>
        private int m_ReplyID;
        /// <summary>
        /// ReplyID
        /// </summary>
        public int ReplyID
        {
            get { return m_ReplyID; }
            set { m_ReplyID = value; }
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
        /// Defaults to DateTime.MinValue. Setting Content does not change it, so callers update it
        /// themselves.
        /// </summary>
        private DateTime m_UpdateTime;
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime
        {
            get { return m_UpdateTime; }
            set { m_UpdateTime = value; }
        }

        /// <summary>
        /// Status here is a plain int, unlike the enum status on QuestionInfo, so any integer is
        /// accepted and the class gives no value a meaning.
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

        #endregion
    }
}
