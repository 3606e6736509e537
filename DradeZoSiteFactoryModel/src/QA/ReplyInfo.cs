/*
 * Holds one reply record of the question-and-answer module as a plain property bag: each public
 * property reads and writes one private backing field, with no checks, conversion or side effects.
 * The parameterless constructor leaves every field at its type default. The bool constructor sets
 * only the read-only IsNull flag. A caller building a reply fills the setters afterward, and a
 * caller receiving one checks IsNull before trusting the other values.
 */
using System;

namespace DradeZo.SiteFactory.Model.QA
{
    /// <summary>
    /// 回复（PE_QA_Reply）
    /// </summary>
    public class ReplyInfo
    {
        /// <summary>
        /// 初始化 ReplyInfo 类的新实例。
        /// </summary>
        public ReplyInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ReplyInfo(bool isNull)
        {
            // Only the flag is set here, so ReplyID stays 0, the strings stay null and both
            // DateTime fields stay DateTime.MinValue. An instance made with true still has
            // readable but meaningless values.
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// There is no setter, so the value fixed by the constructor cannot change later; the
        /// parameterless constructor leaves it false.
        /// </summary>
        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_ReplyID;
        /// <summary>
        /// ID
        /// </summary>
        public int ReplyID
        {
            get { return m_ReplyID; }
            set { m_ReplyID = value; }
        }

        /// <summary>
        /// This is a plain int with no link to a question object, and nothing here checks that it
        /// points to an existing question.
        /// </summary>
        private int m_QuestionID;
        /// <summary>
        /// QuestionID
        /// </summary>
        public int QuestionID
        {
            get { return m_QuestionID; }
            set { m_QuestionID = value; }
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

        /// <summary>
        /// The flag is stored per reply; nothing in this class limits a question to a single reply
        /// marked best.
        /// </summary>
        private bool m_IsBest;
        /// <summary>
        /// 是否最佳
        /// </summary>
        public bool IsBest
        {
            get { return m_IsBest; }
            set { m_IsBest = value; }
        }

        private bool m_IsAnonymity;
        /// <summary>
        /// 是否匿名
        /// </summary>
        public bool IsAnonymity
        {
            get { return m_IsAnonymity; }
            set { m_IsAnonymity = value; }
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

        private int m_UpdateCount;
        /// <summary>
        /// 修改次数
        /// </summary>
        public int UpdateCount
        {
            get { return m_UpdateCount; }
            set { m_UpdateCount = value; }
        }

        private DateTime m_ReplyTime;
        /// <summary>
        /// 回复时间
        /// </summary>
        public DateTime ReplyTime
        {
            get { return m_ReplyTime; }
            set { m_ReplyTime = value; }
        }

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
        /// Status is kept as a raw int, unlike JobInfo where status uses the JobStatus enum, and no
        /// value is checked or given a meaning in this class.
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

        /// <summary>
        /// AgreeCount and OpposeCount are independent ints with no lower bound, so a negative or
        /// wrapped-around count is stored as given.
        /// </summary>
        private int m_AgreeCount;
        /// <summary>
        /// 支持数
        /// </summary>
        public int AgreeCount
        {
            get { return m_AgreeCount; }
            set { m_AgreeCount = value; }
        }

        private int m_OpposeCount;
        /// <summary>
        /// 反对数
        /// </summary>
        public int OpposeCount
        {
            get { return m_OpposeCount; }
            set { m_OpposeCount = value; }
        }

        private string m_ReplyComment;
        /// <summary>
        /// ReplyComment
        /// </summary>
        public string ReplyComment
        {
            get { return m_ReplyComment; }
            set { m_ReplyComment = value; }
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

        #endregion
    }
}
